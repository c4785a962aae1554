using System.Diagnostics;

/// <summary>
/// Times one method at a time and logs the elapsed time when stopped.
/// </summary>
public class CodeProfiler
{
	private Stopwatch stopwatch = new Stopwatch();

	public void Start(string className, string method)
	{
		stopwatch.Restart();
	}

	public void Stop(string className, string method)
	{
		stopwatch.Stop();
		CALogManager.Instance.Log(CALogManager.LogType.DEV, className, method, "took " + stopwatch.ElapsedMilliseconds + " ms", string.Empty);
	}

	public bool IsRunning()
	{
		return stopwatch.IsRunning;
	}
}
