/*
 * Result holds one message with its text, ID, status, message state and an optional context. A new
 * Result has Status None and Msgstate Deleted, because both enums default to their first member.
 * ResultContext names an entity and carries its value, which XmlSerializer skips because of the
 * XmlIgnore attribute.
 */
namespace EVRIVIK.Utilities
{
	public enum ResultStatus
	{
		None,
		Error,
		Warning,
		Success,
		Info,
		UserNotification,
		Message
	}

	public class Result
	{
		private string message;
		public string Message
		{
			get { return message; }
			set { message = value; }
		}

		private string messageID;
		public string MessageID
		{
			get { return messageID; }
			set { messageID = value; }
		}

		private ResultStatus status;
		public ResultStatus Status
		{
			get { return status; }
			set { status = value; }
		}

		private MsgState msgState;
		public MsgState Msgstate
		{
			get { return msgState; }
			set { msgState = value; }
		}

		private ResultContext _context;
		public ResultContext Context
		{
			get { return _context; }
			set { _context = value; }
		} 

	}

	public class ResultContext
	{
		public string NameofEntity { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public object ValueOfEntity { get; set; }

	}
}
