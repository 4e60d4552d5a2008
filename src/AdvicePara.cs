namespace PelsaVo
{
	/// <summary>
	/// An advice as the advice box posts it: who, the text, and the paths of its pictures.
	/// </summary>
	public class AdvicePara
	{
		public string Code { get; set; }
		public string Content { get; set; }
		public string[] ImgPath { get; set; }
	}
}
