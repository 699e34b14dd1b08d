namespace MeldeRix.Updater
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Net;
	using System.Threading;
	using System.Windows.Forms;
	using ICSharpCode.SharpZipLib.Zip;

	public delegate void DownloadProgressHandler(int bytesRead, int totalBytes);
	public delegate void DownloadCompleteHandler(byte[] dataDownloaded);

	//class to download a file on the web to a local disk
	public class WebDownload
	{
		//     http://support.microsoft.com/default.aspx?scid=kb%3Ben-us%3B326314&x=9&y=20

		//buffer size - 1K
		private const int BUFFER_SIZE = 1024;

		public ManualResetEvent allDone = new ManualResetEvent (false);

		//what ended the download early, set by a callback that failed
		private Exception error;

		//start the download, blocking until the file is read
		public byte[] Download (string url, DownloadProgressHandler progressCB)
		{
			allDone.Reset ();
			
			Uri uri = new Uri (url);

			//create the request object
			WebRequest request = WebRequest.Create (uri);

			DownloadInfo info = new DownloadInfo ();
		
			//assign the WebRequest object
			info.Request = request;
			//assign the callback
			info.ProgressCallback += progressCB;
			//using a custom object to share in both async calls, could use other methods
			request.BeginGetResponse (Guard (new AsyncCallback (ResponseCallback)), info);

			//wait until the thread completes since we are just a sample app
			//in a windows app this simplistic locking wouldn't be needed
			//or other locking schemes, like the using method, would
			//be used since the thread lifetimes would have to be
			//independant from the UI thread lifetime
			allDone.WaitOne ();

			//a failed request or read leaves no file to hand back
			if (error != null)
				throw error;

			//now we have a complete response, resize the array 
			//and return it to the user, or do anything with it
			if (info.useFastBuffers)
				return info.dataBufferFast;
			else
			{
				byte[] dataBuffer = new byte[info.dataBufferSlow.Count];
				for (int i = 0; i < info.dataBufferSlow.Count; i++)
					dataBuffer[i] = (byte) info.dataBufferSlow[i];

				return dataBuffer;
			}
		}
	
		//an error status, a failed connection or a bad length throws on the callback's thread:
		//the guard keeps it there and ends the wait, so that Download reports it
		private AsyncCallback Guard (AsyncCallback callback)
		{
			return delegate (IAsyncResult ar)
			{
				try
				{
					callback (ar);
				}
				catch (Exception e)
				{
					error = e;
					allDone.Set ();
				}
			};
		}

		//response async callback - when the response is actually recvd
		void ResponseCallback (IAsyncResult ar)
		{
			//get the info object we passed in our call
			DownloadInfo info = (DownloadInfo)ar.AsyncState;
			//and the original request object
			WebRequest request = info.Request;

			//the actual response object
			WebResponse response = request.EndGetResponse (ar);

			//see if we can get length info from the headers
			//this is of course optional and can be wrong...
			string contentLength = response.Headers["Content-Length"];
			//if we can get length, create own fast buffer
			if (contentLength !=null)
			{
				info.dataLength = Convert.ToInt32 (contentLength);
				info.dataBufferFast = new byte[info.dataLength];
			}
			//otherwise create a buffer on the fly and parse it in real time
			else
			{
				info.useFastBuffers = false;
				info.dataBufferSlow = new ArrayList (BUFFER_SIZE);
			}

			//retrieve a stream from the response 
			Stream responseStream = response.GetResponseStream ();

			//assign stream to info object
			info.ResponseStream = responseStream;

			//queue an asynchronous stream read operation (max 2gb) but what are you doing out with a 2gb file
			responseStream.BeginRead (info.BufferRead, 0, BUFFER_SIZE, Guard (new AsyncCallback (ReadCallBack)), info);
		}

		//reading async callback, when stream read operation completes
		private void ReadCallBack (IAsyncResult asyncResult)
		{
			DownloadInfo info = (DownloadInfo)asyncResult.AsyncState;

			Stream responseStream = info.ResponseStream;

			//read the stream
			int bytesRead = responseStream.EndRead (asyncResult);

			//if no bytes read, we are at the end of stream
			if (bytesRead > 0)
			{
				if (info.useFastBuffers)
					Array.Copy (info.BufferRead, 0, info.dataBufferFast, info.bytesProcessed, bytesRead);
				else
					for (int i = 0; i < bytesRead; i++)
					{
						info.dataBufferSlow.Add (info.BufferRead[i]);
					}

				//keep track bytes processed, we will use this in our final output when complete
				info.bytesProcessed += bytesRead;
				//get it for the next read operation
				if (info.ProgressCallback != null)
					info.ProgressCallback (info.bytesProcessed, info.dataLength);
				//queue another read operation
				responseStream.BeginRead (info.BufferRead, 0, BUFFER_SIZE, Guard (new AsyncCallback (ReadCallBack)), info);
			}
			else
			{
				//we are finished retrieving the response

				responseStream.Close ();

				//notify the main top level class that we are done, so we can do whatever
				//we wanna do with the retrieved file
				allDone.Set ();
			}
		}
	}
}
