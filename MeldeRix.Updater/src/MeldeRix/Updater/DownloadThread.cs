/*
 * Downloads one URL into TargetFile and reports the outcome. Download does nothing unless a
 * completion handler is attached and DownloadUrl is not empty. It then fetches the bytes through
 * WebDownload with the progress handler and writes them with FileMode.Create, which overwrites an
 * existing file. It records success or failure in the static UpdateHelper.DownloadSuccess and then
 * passes the bytes to the completion handler.
 */
using System;
using System.IO;

namespace MeldeRix.Updater
{
	public class DownloadThread
	{
		public string _downloadUrl = "";
		public string  TargetFile = "";
		private DownloadCompleteHandler completeCallback;
		private DownloadProgressHandler progressCallback;

		public DownloadThread()
		{
		}

		public event DownloadCompleteHandler CompleteCallback
			{
				add
				{
					// Handlers are combined under lock(this), so concurrent add and remove calls
					// don't lose each other's changes.
					lock(this) { completeCallback += new DownloadCompleteHandler(value); }
				}
				remove
				{
					lock(this) { completeCallback -= new DownloadCompleteHandler(value); }
				}
			}

		public event DownloadProgressHandler ProgressCallback
		{
			add
			{
				lock(this) { progressCallback += new DownloadProgressHandler(value); }
			}
			remove
			{
				lock(this) { progressCallback -= new DownloadProgressHandler(value); }
			}
		}

		public string DownloadUrl 
		{
			get{ return _downloadUrl; }
			set { _downloadUrl = value; }
		}

		public void Download()
		{
			if (completeCallback!=null && DownloadUrl != "")
			{
				WebDownload wDownload = new WebDownload();
				// Stays null if WebDownload.Download throws, so the completion handler then
				// receives null.
				byte[] pData = null;
				try
				{
					pData = wDownload.Download(DownloadUrl, progressCallback);
					using (FileStream fs = new FileStream(TargetFile,FileMode.Create))
						fs.Write(pData, 0, pData.Length);
					UpdateHelper.DownloadSuccess = true;
				}
				catch(Exception)
				{
					UpdateHelper.DownloadSuccess = false;
				}
				//a failed download is handed on too, so that the form shows it and Update can retry
				completeCallback(pData);
			}//if
		}

	}

}
