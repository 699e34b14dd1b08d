// STAND-IN: the product's sync service (a SOAP web service) cannot be had; this small server
// speaks the same SOAP over HttpListener and keeps its state in memory. See
// shared/server-protocol.md for the contract it follows.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace SkyMarksServer
{
	public class Program
	{
		const string Ns = "http://tempuri.org/";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

		HttpListener listener = new HttpListener();
		public Service Service;

		/// <summary>Usage: SkyMarksServer.exe address port latestVersion minimumVersion [usersFile]</summary>
		public static void Main(string[] args)
		{
			Start(args);
			Console.WriteLine("SkyMarks stand-in listening on http://" + args[0] + ":" + args[1] + "/SkyMarks.asmx");
			Thread.Sleep(Timeout.Infinite);
		}

		public static Program Start(string[] args)
		{
			string users = args.Length > 4 ? args[4] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt");
			Program p = new Program();
			p.Service = new Service(File.ReadAllLines(users), new Version(args[2]), new Version(args[3]));
			p.listener.Prefixes.Add("http://" + args[0] + ":" + args[1] + "/");
			p.listener.Start();
			Thread loop = new Thread(p.Serve);
			loop.IsBackground = true;
			loop.Start();
			return p;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(delegate { Answer(ctx); });
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			string method = "", result;
			int status = 200;
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(ctx.Request.InputStream);
				XmlNamespaceManager nm = new XmlNamespaceManager(request.NameTable);
				nm.AddNamespace("soap", SoapNs);
				XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", nm);
				method = call.LocalName;
				lock (Service)
					result = Service.Call(method, call);
				if (result == null)
					throw new InvalidOperationException("Unknown method " + method);
			}
			catch (Exception e)
			{
				status = 500;
				result = e.Message;
			}
			StringBuilder sb = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(sb, settings))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				if (status == 200)
				{
					w.WriteStartElement(method + "Response", Ns);
					w.WriteElementString(method + "Result", Ns, result);
				}
				else
				{
					w.WriteStartElement("soap", "Fault", SoapNs);
					w.WriteElementString("faultcode", "soap:Server");
					w.WriteElementString("faultstring", result);
				}
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			byte[] body = Encoding.UTF8.GetBytes(sb.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/xml; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}
}
