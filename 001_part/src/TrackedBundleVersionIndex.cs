// In the order TrackedBundleVersion adds the releases to its history, so each index is its place there.
public enum TrackedBundleVersionIndex
{
	Version_1_1_7,
	Version_1_1_8,
	Version_1_1_9,
	Version_1_2_1,
	Version_1_2_2,
	Version_1_2_3,
	Version_1_3_0,
	Version_1_2_0,
	Version_1_2_6,
	Version_1_3_2,
	Version_1_3_4
}
