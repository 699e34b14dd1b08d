/*
 * Maps each service operation to a SOAP call over HTTP. Each public method packs its arguments
 * into an object array in the order the service expects and passes it, with the operation name, to
 * the base Invoke, which sends the request and returns the decoded reply parts. Only the first
 * part, a string, is handed back. The endpoint is read once per process into a static field, and
 * each instance copies it into Url when it was found. Replies stay plain strings, and parsing them
 * is left to the callers.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace MeldeRixCore.WebServiceProxy
{
	/// <summary>
	/// Web-reference proxy of the sync service (document/literal, wrapped). Its URL is the
	/// appSettings key "MeldeRixCore.WebServiceProxy.SkyMarks" of the program's .config file.
	/// </summary>
	[WebServiceBinding(Name="SkyMarksSoap", Namespace="http://tempuri.org/")]
	public class SkyMarks : SoapHttpClientProtocol
	{
		/// <summary>
		/// This field is shared by all instances. It is null when the key is missing from
		/// appSettings, which the instance constructor checks.
		/// </summary>
		private static string url;

		// Read before the base class starts: once System.Web.Services is loaded, Mono's
		// configuration no longer sees the program's appSettings.
		static SkyMarks()
		{
			url = ConfigurationManager.AppSettings["MeldeRixCore.WebServiceProxy.SkyMarks"];
		}

		public SkyMarks()
		{
			// Url is set only when a value was read, so the base class's own Url is kept rather
			// than being overwritten with null.
			if (url != null)
				this.Url = url;
		}

		/// <summary>
		/// The action, the request and response namespaces and the literal wrapped style must match
		/// the service description. Element names come from the parameter names, so renaming
		/// UserName or Password changes the request.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Login", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string Login(string UserName, string Password)
		{
			// Invoke returns one object per reply value, and index 0 is the return value, cast to
			// string. A SOAP fault comes back as an exception from Invoke, not as a string.
			return (string)this.Invoke("Login", new object[] { UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/ChangePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string ChangePassword(string UserName, string OldPassword, string NewPassword)
		{
			// The old and new passwords are sent as given, in this order after the user name.
			return (string)this.Invoke("ChangePassword", new object[] { UserName, OldPassword, NewPassword })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/RegisterClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string RegisterClient(string UserName, string Password)
		{
			// This takes the same argument pair as Login; only the operation name and the SOAP
			// action differ.
			return (string)this.Invoke("RegisterClient", new object[] { UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/GetStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetStructure(string UserName, string Password)
		{
			return (string)this.Invoke("GetStructure", new object[] { UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/Sync", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string Sync(string XmlEvents, string UserName, long ClientID, string Password)
		{
			// The argument order differs from the other calls: the event XML comes first, and
			// ClientID, sent as a long, sits between the user name and the password.
			return (string)this.Invoke("Sync", new object[] { XmlEvents, UserName, ClientID, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/Event", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string Event(string XmlEvents, string UserName, string Password)
		{
			// Same as Sync, but without ClientID.
			return (string)this.Invoke("Event", new object[] { XmlEvents, UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/Poll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string Poll(string UserName, string Password, long ClientID)
		{
			// Here ClientID comes after the password, unlike in Sync.
			return (string)this.Invoke("Poll", new object[] { UserName, Password, ClientID })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/VersionCheck", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string VersionCheck(string CurrentVersion)
		{
			// This is the only operation sent without credentials; the version string goes as it
			// is.
			return (string)this.Invoke("VersionCheck", new object[] { CurrentVersion })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/Feedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string Feedback(string UserName, string Password, long ClientID, int Type, string Message, string DebugLog)
		{
			// Type is sent as an int code, and DebugLog travels in the same request as Message, so
			// a long log makes the request body large.
			return (string)this.Invoke("Feedback", new object[] { UserName, Password, ClientID, Type, Message, DebugLog })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/GetSubscriptionInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetSubscriptionInfo(string UserName, string Password)
		{
			return (string)this.Invoke("GetSubscriptionInfo", new object[] { UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/GetSharingInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string GetSharingInfo(string UserName, string Password)
		{
			return (string)this.Invoke("GetSharingInfo", new object[] { UserName, Password })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/CreateShare", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string CreateShare(string UserName, string Password, string SharePath, string ShareName, bool IsPublic, bool IsReadOnly)
		{
			// IsPublic and IsReadOnly are serialized as XML booleans.
			return (string)this.Invoke("CreateShare", new object[] { UserName, Password, SharePath, ShareName, IsPublic, IsReadOnly })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/DeleteShare", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string DeleteShare(string UserName, string Password, long ShareID)
		{
			// From here on, shares are addressed by a long ShareID rather than by path or name.
			return (string)this.Invoke("DeleteShare", new object[] { UserName, Password, ShareID })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/RenameShare", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string RenameShare(string UserName, string Password, long ShareID, string NewName)
		{
			return (string)this.Invoke("RenameShare", new object[] { UserName, Password, ShareID, NewName })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/SendShareInvite", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string SendShareInvite(string UserName, string Password, long ShareID, string Invitees, string InviteNotes)
		{
			// Invitees and InviteNotes each travel as a single string.
			return (string)this.Invoke("SendShareInvite", new object[] { UserName, Password, ShareID, Invitees, InviteNotes })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/RemoveShareSubscriber", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string RemoveShareSubscriber(string UserName, string Password, long ShareID, string Subscriber)
		{
			// The subscriber is named by a string, and the share by its ID.
			return (string)this.Invoke("RemoveShareSubscriber", new object[] { UserName, Password, ShareID, Subscriber })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/AcceptShareInvite", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string AcceptShareInvite(string UserName, string Password, long ShareID)
		{
			// Accept and decline take the same arguments; only the operation name tells them
			// apart.
			return (string)this.Invoke("AcceptShareInvite", new object[] { UserName, Password, ShareID })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/DeclineShareInvite", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string DeclineShareInvite(string UserName, string Password, long ShareID)
		{
			return (string)this.Invoke("DeclineShareInvite", new object[] { UserName, Password, ShareID })[0];
		}

		[SoapDocumentMethod("http://tempuri.org/SendInvites", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		public string SendInvites(string Invitees, string InviteNotes, string UserName, string Password)
		{
			// Unlike the share calls, the credentials come last here, after the invitees and
			// notes.
			return (string)this.Invoke("SendInvites", new object[] { Invitees, InviteNotes, UserName, Password })[0];
		}
	}
}
