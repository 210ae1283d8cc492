// SortingLayer uses the name as the sorting layer; Default is the layer every project has.
public enum sortinglayertype
{
	Default
}
