// Server protocol enums the login net code reads replies with (namespaces vstService and vstMsg).

namespace vstService
{
	/// <summary>
	/// Shop of an item; shop 1 holds the golden ball items.
	/// </summary>
	public enum E_SHOPKIND
	{
		GOLDEN = 1,
		FUND,
		DIA,
		PERSPOINTSHOP,
	}

	/// <summary>
	/// Billing charge results; 0 is success.
	/// </summary>
	public enum eResult
	{
		ALREADY_COMPLETE = 1,
		CHECK_TRY_START_TIME,
		DISABLED_CLIENT,
		DID_END_CHARGE,
		FAIL_TAPJOY_REWARD_VALID,
		IVALID_CLIENT_VERISON,
		IVALID_INAPP_BILLING,
		FAIL_INAPP_BILLING_INPROCESS,
		FAIL_INAPP_BILLING_KIOSK,
		FAIL_IVALID_INDEX,
		FAIL,
	}
}

namespace vstMsg
{
	/// <summary>
	/// Result byte of a friend search: 1 success, 2 invalid name, 10 not found.
	/// </summary>
	public enum E_ACKRESULT
	{
		eACK_SUCCESS = 1,
	}

	/// <summary>
	/// Home/away byte of a match, as Defines.E_HOMEAWAY.
	/// </summary>
	public enum E_HOMEAWAY
	{
		HOME_TEAM = (int)Defines.E_HOMEAWAY.HOME,
	}
}
