// Stand-in for the ad server's bidding call: there is no ad server here. A loopback HTTP server on
// a free port of 127.0.0.1 that reads the request as RTBNetworkManager sends it (Base64 of gzip of
// JSON), takes its adType, and answers "completed" with the networks it was started with.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SimpleJSON;

public class AdServer : IDisposable
{
	private HttpListener listener = new HttpListener();
	private int[] interstitialAndVideo;
	private int[] rewardedVideo;
	private int requests;
	public string Url { get; private set; }
	public JSONNode LastRequest { get; private set; }
	/// <summary>When set, sent as the answer's body in place of the network list.</summary>
	public string Reply;
	/// <summary>Answers with Content-Encoding gzip: Base64 of gzip with its first eight bytes cut.</summary>
	public bool Gzip;
	public int DelayMilliseconds;

	public AdServer(int[] interstitialAndVideo, int[] rewardedVideo)
	{
		this.interstitialAndVideo = interstitialAndVideo;
		this.rewardedVideo = rewardedVideo;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	public int Requests { get { return requests; } }

	private async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Answer(context));
		}
	}

	private void Answer(HttpListenerContext context)
	{
		string body = new StreamReader(context.Request.InputStream).ReadToEnd();
		using (GZipStream zip = new GZipStream(new MemoryStream(Convert.FromBase64String(body)), CompressionMode.Decompress))
		{
			LastRequest = JSONNode.Parse(new StreamReader(zip).ReadToEnd());
		}
		int count = Interlocked.Increment(ref requests);
		string answer = Reply;
		if (answer == null)
		{
			JSONClass list = new JSONClass();
			list["message"] = "completed";
			list["sessionToken"] = "session-" + count;
			bool rewarded = LastRequest["adType"].AsInt == (int)AdFormat.REWARDED;
			int[] networks = rewarded ? rewardedVideo : interstitialAndVideo;
			for (int i = 0; i < networks.Length; i++)
			{
				list["sequences"][0][rewarded ? "rewardedVideo" : "interstitialAndVideo"][i]["adID"].AsInt = networks[i];
			}
			answer = list.ToString();
			if (Gzip)
			{
				MemoryStream compressed = new MemoryStream();
				using (GZipStream zip = new GZipStream(compressed, CompressionMode.Compress, true))
				{
					byte[] raw = Encoding.UTF8.GetBytes(answer);
					zip.Write(raw, 0, raw.Length);
				}
				answer = Convert.ToBase64String(compressed.ToArray().Skip(8).ToArray());
			}
		}
		if (Gzip)
		{
			context.Response.AddHeader("Content-Encoding", "gzip");
		}
		Thread.Sleep(DelayMilliseconds);
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
