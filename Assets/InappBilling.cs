using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's billing front over the device store. The server's billing check starts a store
/// purchase (PurchaseProduct); a paid purchase goes back to the open screen's RequestBillingCharge,
/// which reaches the server through SendBillingCharge, and the server's answer consumes it
/// (ConsumeProduct). No store app is attached here, so every purchase answers unpaid: the screen
/// gets ResponseBillingPurchasingFailded. A paid answer is what the store itself would deliver
/// through PurchaseSucceeded; nothing in the game calls it.
/// </summary>
public class InappBilling : MonoBehaviour
{
	static InappBilling _instance;
	public static InappBilling Instance
	{
		get
		{
			if (!_instance)
			{
				GameObject go = new GameObject("InappBilling");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<InappBilling>();
			}
			return _instance;
		}
	}

	LoginNet.E_OS _eOS = LoginNet.E_OS.ANDROID;
	int _nStoreItemID;
	/// <summary>
	/// Paid store product ids the server has not yet consumed.
	/// </summary>
	List<string> _listOwned = new List<string>();

	public void Init(LoginNet.E_OS eOS)
	{
		_eOS = eOS;
	}

	public void PurchaseProduct(int nStoreItemID, int nAppStoreItemID, string strOrderNum)
	{
		_nStoreItemID = nStoreItemID;
		Debug.Log("InappBilling.PurchaseProduct " + nAppStoreItemID + " order " + strOrderNum + " : no store, unpaid");
		PurchaseFailed();
	}

	/// <summary>
	/// The store's paid answer for the pending purchase.
	/// </summary>
	public void PurchaseSucceeded(string strProductID, string strPayload, string strOrderId, string strToken)
	{
		_listOwned.Add(strProductID);
		if (null != SHome._this)
			SHome._this.RequestBillingCharge(strProductID, strPayload, strOrderId, strToken);
		else if (null != SCard._this)
			SCard._this.RequestBillingCharge(strProductID, strPayload, strOrderId, strToken);
	}

	void PurchaseFailed()
	{
		if (null != SHome._this)
			SHome._this.ResponseBillingPurchasingFailded(_nStoreItemID);
		else if (null != SCard._this)
			SCard._this.ResponseBillingPurchasingFailded(_nStoreItemID);
	}

	/// <summary>
	/// Tells the server a paid purchase: the store product id, the store byte (the OS the billing
	/// check used), the order id, the purchase token as acceptance number and the payload as
	/// acceptance data.
	/// </summary>
	public void SendBillingCharge(ref LoginNet loginNet, string strProductID, string strPayload, string strOrderId, string strToken)
	{
		byte[] abyOrder = AMisc.StringToByte(strOrderId);
		byte[] abyToken = AMisc.StringToByte(strToken);
		byte[] abyPayload = AMisc.StringToByte(strPayload);
		loginNet._kProxyCache.RequestBillingCharge(Defines.E_SERVICE.CACHE, int.Parse(strProductID), (byte)_eOS,
			abyOrder.Length, abyOrder, abyToken.Length, abyToken, abyPayload.Length, abyPayload);
	}

	public void ConsumeProduct(string strProductID)
	{
		_listOwned.Remove(strProductID);
	}

	public void Release()
	{
		_listOwned.Clear();
		_nStoreItemID = 0;
	}
}
