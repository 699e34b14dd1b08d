/*
 * Holds the state of one download: a 1024-byte read buffer, result buffers, length and progress
 * counts, the web request, response stream and progress callback.
 */
using System.Net;
using System.Collections;
using System.IO;

namespace MeldeRix.Updater
{
	public class DownloadInfo
	{
		private const int BufferSize = 1024;
		public byte[] BufferRead;
		public bool useFastBuffers;
		public byte[] dataBufferFast;
		public ArrayList dataBufferSlow;
		public int dataLength;
		public int bytesProcessed;
		public WebRequest Request;
		public Stream ResponseStream;
		public DownloadProgressHandler ProgressCallback;

		public DownloadInfo()
		{
			BufferRead = new byte [BufferSize];
			Request = null;
			// Starts at -1, so it differs from any real length.
			dataLength = -1;
			bytesProcessed = 0;
			useFastBuffers = true;
		}
	}//DownloadInfo

}
