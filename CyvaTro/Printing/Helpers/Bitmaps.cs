/*
 * Converts images between WPF BitmapSource, GDI+ Bitmap and Emgu CV grayscale images, and rewrites
 * the palettes of 8-bit indexed images for levels and gamma. It also edits XPS print tickets to
 * pick a printer's input tray or paper size. Conversions pass through an encoded BMP stream or
 * locked pixel memory. Ticket edits load the ticket and the printer's capabilities as XML, rewrite
 * a JobInputBin or PageMediaSize node, and build a new PrintTicket. The two ticket setters return
 * the ticket unchanged when a name is blank and null when anything throws, so callers must handle
 * both results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Emgu.CV;
using Emgu.CV.Structure;
using Color = System.Windows.Media.Color;
using PixelFormat = System.Windows.Media.PixelFormat;

namespace CyvaTro.Printing.Helpers
{
	public static class Bitmaps
	{
		#region Source to Bitmap
		/// <summary>
		/// Round-trips through an in-memory BMP. The decoded Bitmap is copied because a GDI+ Bitmap
		/// built from a stream needs that stream kept open; the copy outlives both the stream and
		/// the first Bitmap, which are disposed here.
		/// </summary>
		public static Bitmap BitmapSourceToBitmap(this BitmapSource bitmapSource)
		{
			using (var outStream = new MemoryStream())
			{
				BmpBitmapEncoder enc = new BmpBitmapEncoder();
				enc.Frames.Add(BitmapFrame.Create(bitmapSource));
				enc.Save(outStream);
				using (var bitmap = new Bitmap(outStream))
				{
					return new Bitmap(bitmap);
				}
			}
		}
		#endregion
		
		#region Image to BitmapSource
		/// <summary>
		/// SetResolution changes only the DPI metadata, with no resampling, so the resulting
		/// BitmapSource reports dpi on both axes while keeping the same pixel count.
		/// </summary>
		public static BitmapSource ImageToBitmapSource(this Image<Gray, byte> image, float dpi)
		{
			using (Bitmap bitmap = image.AsBitmap())
			{
				bitmap.SetResolution(dpi, dpi);
				return BitmapToBitmapSource(bitmap);
			}
		}
		#endregion
		
		#region Converting Bitmap to BitmapSrouce
		/// <summary>
		/// Converts from bitmap to a BitmapSource
		/// </summary>
		public static BitmapSource BitmapToBitmapSource(this Bitmap bitmap)
		{
			// Pixels are locked in the bitmap's own format, so the row layout matches the format
			// GetPixelFormat reports to WPF.
			BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
			
			BitmapPalette palette = null;
			// Only indexed images carry palette entries. Each GDI+ color is copied with its alpha
			// into a WPF palette; otherwise null is passed.
			if (bitmap.Palette.Entries.Any())
			{
				List<Color> colors = new List<Color>();
				foreach (System.Drawing.Color col in bitmap.Palette.Entries)
				{
					colors.Add(Color.FromArgb(col.A, col.R, col.G, col.B));
				}
				palette = new BitmapPalette(colors);
			}
			
			// The buffer length is Stride * Height, and the stride includes row padding. For
			// example, a 101-pixel-wide 8bpp image has a stride of 104, so 10 rows give 1040
			// bytes.
			BitmapSource source = BitmapSource.Create(
				bitmapData.Width,
				bitmapData.Height,
				bitmap.HorizontalResolution,
				bitmap.VerticalResolution,
				GetPixelFormat(bitmap.PixelFormat),
				palette,
				bitmapData.Scan0,
				bitmapData.Stride * bitmapData.Height,
				bitmapData.Stride);
			
			// Unlocking happens only after Create has consumed the buffer at Scan0.
			bitmap.UnlockBits(bitmapData);
			
			return source;
		}
		/// <summary>
		/// A lookup method to convert the pixel format of <paramref name="pixelFormat"/>
		/// to a WPF PixelFormat
		/// </summary>
		public static PixelFormat GetPixelFormat(System.Drawing.Imaging.PixelFormat pixelFormat)
		{
			PixelFormat result;
			// Only four GDI+ formats are mapped. Any other format, such as 24bpp RGB, throws
			// NotImplementedException, and so does BitmapToBitmapSource for such a bitmap.
			switch (pixelFormat)
			{
				case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
					result = PixelFormats.Gray8;
					break;
				case System.Drawing.Imaging.PixelFormat.Format16bppGrayScale:
					result = PixelFormats.Gray16;
					break;
				case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
					result = PixelFormats.BlackWhite;
					break;
				case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
					result = PixelFormats.Bgra32;
					break;
				default:
					throw new System.NotImplementedException($"PixelFormat not found");
			}
			
			return result;
		}
		#endregion
		
		#region Image Adjustments
		public static void AdjustPalette(this System.Drawing.Image image, int blackLevel, int whiteLevel)
		{
			// Identity levels of 0 and 255 leave the palette untouched.
			if (blackLevel == 0 && whiteLevel == 255) return;
			
			// The ramp step between palette entries. With black 20 and white 230 the step is
			// 210/255, about 0.824, so entry 0 becomes 20 and entry 255 ends near 230 after
			// truncation.
			double whiteVal = (whiteLevel - blackLevel) / 255.0;
			
			ColorPalette palette = image.Palette;
			
			double brightness = blackLevel;
			// Needs 256 palette entries, as in an 8-bit indexed image. Levels outside 0–255 make
			// FromArgb throw, and a whiteLevel below blackLevel yields a falling ramp.
			for (int i = 0; i <= 255; i++)
			{
				palette.Entries[i] = System.Drawing.Color.FromArgb((int)brightness, (int)brightness, (int)brightness);
				brightness += whiteVal;
			}
			
			// Image.Palette returns a copy, so the edited entries take effect only once assigned
			// back.
			image.Palette = palette;
		}
		public static void GammaAdjustPalette(this System.Drawing.Image image, double gamma, int blackLevel, int whiteLevel)
		{
			// An identity setting returns early, and the palette is left as it was.
			if (blackLevel == 0 && whiteLevel == 255 && gamma == 1) return;
			int range = whiteLevel - blackLevel;
			
			ColorPalette palette = image.Palette;
			
			for (int i = 0; i <= 255; i++)
			{
				// Entry i becomes blackLevel + range·(i/255)^(1/gamma), truncated. With gamma 2,
				// black 0 and white 255, entry 64 gives 255·√0.251 ≈ 127.7, which becomes 127. A
				// gamma above 1 lifts the midtones.
				int newVal = (int)(range * Math.Pow(i / 255f, 1 / gamma)) + blackLevel;
				palette.Entries[i] = System.Drawing.Color.FromArgb(newVal, newVal, newVal);
			}
			
			image.Palette = palette;
		}
		#endregion
	}
	
	public static class XpsPrintUtilities
	{
		// XPS Functions
		private static XmlDocument GetPrinterQueueXml(string printerName)
		{
			// Reads the named queue's print capabilities from the local print server as an XML
			// document.
			LocalPrintServer printServer = new LocalPrintServer();
			PrintQueue myPrintQueue = printServer.GetPrintQueue(printerName);
			MemoryStream stream = myPrintQueue.GetPrintCapabilitiesAsXml();
			XmlDocument myXmlDoc = new XmlDocument();
			myXmlDoc.Load(stream);
			return myXmlDoc;
		}
		private static string GetInputBinNamespace(string printerName)
		{
			XmlDocument myXmlDoc = GetPrinterQueueXml(printerName);
			XmlNamespaceManager myNamespaceManager = new XmlNamespaceManager(myXmlDoc.NameTable);
			myNamespaceManager.AddNamespace(myXmlDoc.DocumentElement.Prefix, myXmlDoc.DocumentElement.NamespaceURI);
			// Returns the URI that the capabilities document binds to the ns0000 prefix, read from
			// its second top-level node. SetPrintTray declares that same prefix in the ticket.
			return myXmlDoc.ChildNodes[1].GetNamespaceOfPrefix("ns0000");
		}
		private static System.Xml.XmlNode GetPaperSizeNodeByName(XmlDocument xmlDoc, string paperSizeName)
		{
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
			nsmgr.AddNamespace(xmlDoc.DocumentElement.Prefix, xmlDoc.DocumentElement.NamespaceURI);
			// Matches the PageMediaSize option whose DisplayName equals paperSizeName. The name is
			// spliced into the XPath literal, so a name containing a single quote makes the
			// expression invalid, and the exception surfaces in SetPaperSize's catch.
			string nodeQPath = "//psf:Feature[@name='psk:PageMediaSize']/psf:Option[psf:Property[@name='psk:DisplayName' and psf:Value='" + paperSizeName + "']]";
			System.Xml.XmlNode node = xmlDoc.SelectSingleNode(nodeQPath, nsmgr);
			// Strips any constrained attribute so the option can be copied into a ticket without
			// it. When no option matches, null is returned.
			node?.Attributes?.RemoveNamedItem("constrained");
			return node;
		}

		/// <summary>
		/// Sets the name attribute of the first Option under the named Feature and builds a new
		/// PrintTicket from the edited XML. The passed ticket is not modified. If the feature is
		/// absent, the new ticket has the same content.
		/// </summary>
		public static PrintTicket ModifyPrintTicket(PrintTicket ticket, string featureName, string newValue, string nameSpaceURI)
		{
			if (ticket == null)
				throw new ArgumentNullException(nameof(ticket));
			
			XmlDocument doc = new XmlDocument();
			doc.Load(ticket.GetXmlStream());
			
			var nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace(doc.DocumentElement.Prefix, doc.DocumentElement.NamespaceURI);
			var nodeQPath = $"//psf:Feature[@name='{featureName}']/psf:Option";
			var node = doc.SelectSingleNode(nodeQPath, nsmgr);
			if (node != null)
			{
				// A value that uses the ns0000 prefix needs that prefix declared, so an
				// xmlns:ns0000 attribute pointing at nameSpaceURI is added to the root first.
				if (newValue.StartsWith("ns0000"))
				{
					XmlAttribute attr = doc.CreateAttribute("xmlns:ns0000");
					attr.Value = nameSpaceURI;
					doc.DocumentElement.Attributes.Append(attr);
				}
				node.Attributes["name"].Value = newValue;
			}
			MemoryStream stream = new MemoryStream();
			doc.Save(stream);
			stream.Position = 0;
			return new PrintTicket(stream);
		}
		/// <summary>
		/// Prefixes the tray with ns0000, so a tray named Tray2 becomes ns0000:Tray2, and resolves
		/// that prefix from the printer's capabilities. The tray must therefore be a bin name in
		/// that printer's namespace.
		/// </summary>
		public static PrintTicket SetPrintTray(PrintTicket ticket, string printerName, string tray)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(printerName) || string.IsNullOrWhiteSpace(tray)) return ticket;

				var newVal = "ns0000:" + tray;
				var nameSpace = GetInputBinNamespace(printerName);
				return XpsPrintUtilities.ModifyPrintTicket(ticket, "psk:JobInputBin", newVal, nameSpace);
			}
			catch
			{
				return null;
			}
		}
		public static PrintTicket SetPaperSize(PrintTicket ticket, string printerName, string sizeName)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(printerName) || string.IsNullOrWhiteSpace(sizeName)) return ticket;

				XmlDocument xmlDocument = GetPrinterQueueXml(printerName);
				var node = GetPaperSizeNodeByName(xmlDocument, sizeName);
				if (node == null) return ticket;
				// The matched option's last child is removed, so the ticket receives all of its
				// children but that one.
				node.RemoveChild(node.LastChild);

				XmlDocument ticketXmlDocument = new XmlDocument();
				ticketXmlDocument.Load(ticket.GetXmlStream());
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(ticketXmlDocument.NameTable);
				nsmgr.AddNamespace(ticketXmlDocument.DocumentElement.Prefix, ticketXmlDocument.DocumentElement.NamespaceURI);
				var nodeQPath = "//psf:Feature[@name='psk:PageMediaSize']";
				var ticketNode = ticketXmlDocument.SelectSingleNode(nodeQPath, nsmgr);
				var newNode = ticketXmlDocument.ImportNode(node, true);
				// The first child of the ticket's PageMediaSize, its current option, is swapped
				// for the imported option. If the ticket has no PageMediaSize feature, ticketNode
				// is null and the catch returns null.
				ticketNode.RemoveChild(ticketNode.FirstChild);
				ticketNode.AppendChild(newNode);

				// The stream is rewound so the PrintTicket constructor reads the document from its
				// start; the stream is disposed once the ticket is built.
				using (MemoryStream ticketStream = new MemoryStream())
				{
					ticketXmlDocument.Save(ticketStream);
					ticketStream.Position = 0;
					return new PrintTicket(ticketStream);
				}
			}
			catch
			{
				return null;
			}
		}
	}
}
