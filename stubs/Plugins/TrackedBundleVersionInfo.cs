// Stand-in for the TrackedBundleVersionInfo script library class: one bundle release, its version text and index.
public class TrackedBundleVersionInfo
{
	public readonly string version;
	public readonly int index;

	public TrackedBundleVersionInfo(string version, int index)
	{
		this.version = version;
		this.index = index;
	}

	public override string ToString() { return version; }
}
