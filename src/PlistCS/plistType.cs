namespace PlistCS
{
	/// <summary>
	/// Auto is 0, so it is the default when no format is given.
	/// </summary>
	public enum plistType
	{
		/// <summary>
		/// 根据文件类型自动（apple模式）
		/// </summary>
		Auto,
		/// <summary>
		/// 二进制模式
		/// </summary>
		Binary,
		/// <summary>
		/// XML模式
		/// </summary>
		Xml
	};
}
