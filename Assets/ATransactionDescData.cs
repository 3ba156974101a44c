// The description of a transaction's result: a row of the error table (StringData.dicErrorInfo).
public class ATransactionDescData
{
	public class STTransactionDescData : Defines.STErrorInfo
	{
	}
}
