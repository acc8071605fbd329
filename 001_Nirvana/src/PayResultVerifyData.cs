/*
 * Holds the result of verifying a payment. It is built only from JSON by CreateByJson and written
 * back by ToJson, both through Unity's JsonUtility.
 */
namespace Nirvana
{
	using UnityEngine;

	[System.Serializable]
	public class PayResultVerifyData
	{
		#region Field

		[SerializeField]private string productId;

		[SerializeField]private PayType payType;

		[SerializeField]private string transactionKey;

		[SerializeField]private string error;
		 
		[SerializeField]private string  result;

		[SerializeField]private string receipt;

		[SerializeField]private string orderId;

		#endregion

		internal PayResultVerifyData() {}

		internal static PayResultVerifyData CreateByJson(string json)
		{
			PayResultVerifyData payResultVerifyData = JsonUtility.FromJson<PayResultVerifyData>(json);
			return payResultVerifyData;
		}

		internal string ToJson()
		{
			return JsonUtility.ToJson(this);
		}

		#region Property

		/// <summary>
		/// Every property is read-only, so the values come only from the JSON parsed by
		/// CreateByJson.
		/// </summary>
		public string ProductId
		{
			get { return productId; }
		}	

		public PayType PayType
		{
			get { return payType; }
		}

		public string TransactionKey
		{
			get { return transactionKey; }
		}

		public string Error
		{
			get { return error; }
		}

		public string  Result
		{
			get { return result; }
		}

		public string Recetpt
		{
			get { return receipt; }
		}

		public string OrderId
		{
			get { return orderId; }
		}
		#endregion
	}
}
