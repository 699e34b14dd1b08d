/*
 * Represents the result of a server or local operation, built either empty or from a raw response
 * string. A string starting with ERROR becomes an error code and a fixed message, while anything
 * else becomes Message as is. Callers test IsError, then read Message or ErrorCode, and some
 * append detail lines to Message.
 */
using System;
namespace MeldeRixCore
{
	public class ServerResponse
	{
		public ServerResponse()
		{
			Complete = false;
		}
		public ServerResponse(string Response)
		{
			// For example "ERROR:102" gives ErrorCode 102, IsError true and Message "Incorrect
			// password."; a code not in the switch, such as 999, leaves Message null.
			int errorCode = GetErrorCode(Response);
			// A string that parses to 0, such as "ERROR:000", is treated as success with the raw
			// string as Message.
			if (errorCode == 0)
			{
				this.Message = Response;
				this.IsError = false;
			}
			else
			{
				this.ErrorCode = errorCode;
				this.IsError = true;
				switch (errorCode)
				{
					case  101:
						this.Message = "Username does not exist.";
						break;
					case  102:
						this.Message = "Incorrect password.";
						break;
					case  103:
						this.Message = "Unregistered client.";
						break;
					case  201:
						this.Message = "Folder does not exist.";
						break;
					case  301:
						this.Message = "Share does not exist.";
						break;
					case  401:
						this.Message = "Input too short.";
						break;
					case  666:
						this.Message = "Unexpected Server Error.";
						break;
					case  701:
						this.Message = "Server is busy.";
						break;
					case  700:
						this.Message = "Timeout contacting Obvotor server.";
						break;
					case  777:
						this.Message = "Unexpected Local Error.";
						break;

				}
			}
		}
		
		/*
		 *  Getters and Setters
		 */ 
		public void SetIsError(bool IsError)
		{
			this.IsError = IsError;
		}
		public bool GetIsError()
		{
			return this.IsError;
		}
		public void SetErrorCode(int ErrorCode)
		{
			this.ErrorCode = ErrorCode;
		}
		public int GetErrorCode()
		{
			return this.ErrorCode;
		}
		public void  SetMessage(string Message)
		{
			this.Message = Message;
		}
		public string GetMessage()
		{
			return this.Message;
		}
		public void SetCustom1(string Custom1)
		{
			this.Custom1 = Custom1;
		}
		public string GetCustom1()
		{
			return this.Custom1;
		}
		public void SetTrace(string Trace)
		{
			this.Trace = Trace;
		}
		public string GetTrace()
		{
			return this.Trace;
		}
		public  static int GetErrorCode(string str)
		{
			int iRet;
			if (str.StartsWith("ERROR"))
			{
				try
				{
					// Characters 6 to 8 hold the code, after the five letters and one separator:
					// "ERROR:701" gives 701. A string that is too short or not numeric there, like
					// "ERROR", throws inside Substring or Parse and yields 666.
					iRet = Int32.Parse(str.Substring(6, 3));
				}
				catch (System.Exception)
				{
					iRet = 666;
				}
			}
			else
			{
				return 0;
			}
			return iRet;
		}
		public override string ToString()
		{
			// Errors print as "Error 777:Unexpected Local Error."; successes print Message alone.
			if (IsError == true)
			{
				return "Error " + this.ErrorCode + ":" +  this.Message;
			}
			else
			{
				return this.Message;
			}
		}

		

		/*
		 *  Attributes
		 */ 

	public bool IsError;
	public int ErrorCode;
	public string Message;
	public string Trace;

	public string Custom1;
	public bool Complete;
	}
}
