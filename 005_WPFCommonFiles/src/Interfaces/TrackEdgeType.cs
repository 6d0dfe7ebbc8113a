/*
 * Three track edge values: Start is 0, Middle is 1 and End is 2.
 */
namespace WPFCommonFiles.Interfaces
{
	public enum TrackEdgeType
	{
		Start, 
		Middle, 
		End
	}
}
