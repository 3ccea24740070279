/*
 * Copies up to a given byte count from one stream to another in 4096-byte chunks.
 */
using System;
using System.IO;

namespace QUARONIX.Components
{
// From http://stackoverflow.com/questions/4805797/copying-a-set-amount-of-bytes-from-a-stream-to-a-filestream-in-c-sharp/4806093
	public static class StreamExtension
	{
	    public static void CopyTo(this Stream src, Stream dest, long length) {
	        byte[] bytes = new byte[4096];

	        int cnt;
			int total = 0;

	        // For length 5000 this reads 4096, then 904; a zero-byte read then ends the loop.
	        while ((cnt = src.Read(bytes, 0, (int)Math.Min(length - total, bytes.Length))) > 0 && total < length) {
	            dest.Write(bytes, 0, cnt);
				total += cnt;
	        }
	    }
	}
}
