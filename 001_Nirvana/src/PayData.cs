/*
 * Describes the result of a payment. AndroidChannelAgent's onPay fills only the session id, time
 * stamp, error and user data from Java, while CreateByJson can fill any serialized field,
 * including the nested PayRequest, through JsonUtility.
 */
namespace Nirvana
{
	using UnityEngine;

	[System.Serializable]
	public sealed class PayData
	{

		#region Field

		/// <summary>
		/// JsonUtility matches JSON keys to these field names, such as orderID, not to the property
		/// names.
		/// </summary>
		[SerializeField] private string sessionId;
		[SerializeField] private string timeStamp;
		[SerializeField] private string error;	
		[SerializeField] private PayRequest request;
		[SerializeField] private string userData;
		[SerializeField] private string receipt;
		[SerializeField] private string orderID;
		[SerializeField] private string moneyAmount;
		[SerializeField] private string price;
		[SerializeField] private string currencyCode;
		[SerializeField] private string productId;
		[SerializeField] private string payType;
		#endregion

		/// <summary>
		/// Keeps a reference to the request, which ToString later prints through PayRequest.ToJson.
		/// </summary>
		internal PayData(PayRequest request)
		{
			this.request = request;
		}

		internal PayData() { }

		#region Property

		public string SessionId
		{
			get { return sessionId; }
			set { sessionId = value; }
		}

		public string TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp = value; }
		}

		public string Error
		{
			get { return error; }
			set { error = value; }
		}

		public PayRequest Request
		{
			get { return request; }
			set { request = value; }
		}

		public string UserData
		{
			get { return userData; }
			set { userData = value; }
		}

		public string Receipt
		{
			get { return receipt; }
			set { receipt = value; }
		}

		public string OrderID
		{
			get { return orderID; }
			set { orderID = value; }
		}

		public string MoneyAmount
		{
			get { return moneyAmount; }
			set { moneyAmount = value; }
		}

		public string Price
		{
			get { return price; }
			set { price = value; }
		}

		public string CurrencyCode
		{
			get { return currencyCode; }
			set { currencyCode = value; }
		}

		public string ProductId
		{
			get { return productId; }
			set { productId = value; }
		}

		public string PayType {
			get { return payType; }
			set { payType = value; }
		}

		#endregion

		#region Method

		internal static PayData CreateByJson(string json)
		{
			PayData pay = JsonUtility.FromJson<PayData>(json);
			return pay;
		}

		/// <summary>
		/// Prints the four Java-side fields, with null in place of the request when none was set.
		/// </summary>
		public override string ToString ()
		{
			return string.Format (
				"Nirvana.PayData:\n" +
				"Error={0}\n" +
				"SessionId={1}\n" +
				"TimeStamp={2}\n" +
				"UserData={3}\n" +
				"Request=[\n{4}\n]",
				this.Error,
				this.SessionId,
				this.TimeStamp,
				this.UserData,
				this.Request != null ? this.Request.ToJson() : null);
		}
		#endregion

	}
}
