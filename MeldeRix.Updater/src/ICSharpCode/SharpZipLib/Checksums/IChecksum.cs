/*
 * Running checksum: Update feeds in bytes, Value reads the result, Reset restarts.
 */
namespace ICSharpCode.SharpZipLib.Checksums
{
	public interface IChecksum
	{
		long Value
		{
			get;
		}

		void Reset ();

		void Update (int bval);

		void Update (byte[] buffer);

		void Update (byte[] buf, int off, int len);
	}
}
