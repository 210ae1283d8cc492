/*
 * Holds a fixed catalogue of bundle versions, each pairing a version string with an integer from
 * TrackedBundleVersionIndex, along with a bundle identifier and a reassignable current version.
 * Constructing an instance fills its history list with these shared static entries, so every
 * instance's list points at the same version objects.
 */
using System.Collections;

public class TrackedBundleVersion
{
	public static readonly string bundleIdentifier	= "com.elrinia.eqw";

	/// <summary>
	/// Untyped ArrayList, so readers must cast each element back to TrackedBundleVersionInfo.
	/// </summary>
	public ArrayList history	= new ArrayList();
	
	////////////////////////////////////////////////////////////////////////////////

	public static readonly TrackedBundleVersionInfo Version_1_1_7 = new TrackedBundleVersionInfo(
		"1.1.7",
		(int)TrackedBundleVersionIndex.Version_1_1_7
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_1_8 = new TrackedBundleVersionInfo(
		"1.1.8",
		(int)TrackedBundleVersionIndex.Version_1_1_8
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_1_9 = new TrackedBundleVersionInfo(
		"1.1.9",
		(int)TrackedBundleVersionIndex.Version_1_1_9
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_2_1 = new TrackedBundleVersionInfo(
		"1.2.1",
		(int)TrackedBundleVersionIndex.Version_1_2_1
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_2_2 = new TrackedBundleVersionInfo(
		"1.2.2",
		(int)TrackedBundleVersionIndex.Version_1_2_2
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_2_3 = new TrackedBundleVersionInfo(
		"1.2.3",
		(int)TrackedBundleVersionIndex.Version_1_2_3
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_3_0 = new TrackedBundleVersionInfo(
		"1.3.0",
		(int)TrackedBundleVersionIndex.Version_1_3_0
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_2_0 = new TrackedBundleVersionInfo(
		"1.2.0",
		(int)TrackedBundleVersionIndex.Version_1_2_0
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_2_6 = new TrackedBundleVersionInfo(
		"1.2.6",
		(int)TrackedBundleVersionIndex.Version_1_2_6
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_3_2 = new TrackedBundleVersionInfo(
		"1.3.2",
		(int)TrackedBundleVersionIndex.Version_1_3_2
	);
	
	public static readonly TrackedBundleVersionInfo Version_1_3_4 = new TrackedBundleVersionInfo(
		"1.3.4",
		(int)TrackedBundleVersionIndex.Version_1_3_4
	);	
	
	/// <summary>
	/// Static but not readonly, so it can be reassigned at runtime; it starts as a separate
	/// instance carrying the same string and index as Version_1_3_4.
	/// </summary>
	public static TrackedBundleVersionInfo current = new TrackedBundleVersionInfo(
		"1.3.4",
		(int)TrackedBundleVersionIndex.Version_1_3_4
	);
	
	////////////////////////////////////////////////////////////////////////////////
	
	public TrackedBundleVersion()
	{
		// Entries are appended in this listing order, not by version number, so 1.3.0 sits at
		// zero-based position 6 ahead of 1.2.0 at position 7; list position should not be read as
		// version order.
		this.history.Add( Version_1_1_7 );
		this.history.Add( Version_1_1_8 );
		this.history.Add( Version_1_1_9 );
		this.history.Add( Version_1_2_1 );
		this.history.Add( Version_1_2_2 );
		this.history.Add( Version_1_2_3 );
		this.history.Add( Version_1_3_0 );
		this.history.Add( Version_1_2_0 );
		this.history.Add( Version_1_2_6 );
		this.history.Add( Version_1_3_2 );
		// Ends the 11-entry list with current rather than Version_1_3_4, so the last element is
		// whatever current holds when the constructor runs.
		this.history.Add( current );
	}
}
