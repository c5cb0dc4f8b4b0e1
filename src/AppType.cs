/// <summary>
/// Enumeration with two app type values, named by store and platform.
/// </summary>
public enum AppType {
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
