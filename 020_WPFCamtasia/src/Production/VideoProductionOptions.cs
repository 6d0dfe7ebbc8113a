using System.Xml;
using NeverTranslateNS;

namespace WPFCamtasia.Production
{
	public class VideoProductionOptions : IProductionOptions
	{
		public ProductionType ProductionType
		{
			get { return ProductionType.Video; }
		}

		public int Width { get; set; }
		public int Height { get; set; }
		/// <summary>
		/// Quality and Bitrate are optional. A null value leaves the matching element out of the
		/// XML.
		/// </summary>
		public int? Quality { get; set; }
		public int? Bitrate { get; set; }

		public VideoProductionOptions(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Builds the EncodeOptions document as a string. For example, 1280x720 with Bitrate 8000
		/// and Quality 44 gives an MP4 element with Width, Height, VideoBitrate and VideoQuality
		/// children, in that order.
		/// </summary>
		public override string ToString()
		{
			// A null XmlResolver means no external resources are resolved while the document is
			// built.
			var doc = new XmlDocument { XmlResolver = null };
			XmlDeclaration xmldecl;
			xmldecl = doc.CreateXmlDeclaration(NeverTranslateClass.NeverTranslate("1.0"), NeverTranslateClass.NeverTranslate("utf-8"), null);
			doc.AppendChild(xmldecl);

			//Note: The Version Number is used by EncodeLib to throw an exception if the document version doesn't match EncodeLib's version
			//This is very useful when automating EncodeLib in the wild.
			var rootNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("EncodeOptions"));

			var versionAttribute = doc.CreateAttribute(NeverTranslateClass.NeverTranslate("version"));
			versionAttribute.Value = NeverTranslateClass.NeverTranslate("1.0");
			rootNode.Attributes.Append(versionAttribute);
			doc.AppendChild(rootNode);

			//MP4 is used because it's a nice human readable XML tag.  MOV can be used as well
			var encoderNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("MP4"));
			rootNode.AppendChild(encoderNode);

			//Height and Width are needed for outputing mp4 files
			var widthNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("Width"));
			widthNode.InnerText = Width.ToString();
			encoderNode.AppendChild(widthNode);

			var heightNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("Height"));
			heightNode.InnerText = Height.ToString();
			encoderNode.AppendChild(heightNode);

			if (Bitrate != null)
			{
				var bitrateNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("VideoBitrate"));
				bitrateNode.InnerText = Bitrate.ToString();
				encoderNode.AppendChild(bitrateNode);
			}

			// Some video produced with fixed Width / Height x264 Quality 
			// which forces fixed bitrate. "Quality" (as oposed to Bitrate) gives x264 freedom 
			// to record the needed bitrate while maintaining appropriate quality.
			if (Quality != null)
			{
				var QualityNode = doc.CreateElement(NeverTranslateClass.NeverTranslate("VideoQuality"));
				QualityNode.InnerText = Quality.ToString();
				encoderNode.AppendChild(QualityNode);
			}

			// InnerXml returns the declaration and root element as one unindented string.
			return doc.InnerXml;
		}
	}
}
