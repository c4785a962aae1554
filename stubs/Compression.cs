// Stand-in for Unity.IO.Compression, the gzip library bundled with the ad layer: it hands on to
// System.IO.Compression.
using System.IO;

namespace Unity.IO.Compression
{
	public enum CompressionMode
	{
		Decompress,
		Compress
	}

	public class GZipStream : System.IO.Compression.GZipStream
	{
		public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen = false)
			: base(stream, mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress, leaveOpen)
		{
		}
	}
}
