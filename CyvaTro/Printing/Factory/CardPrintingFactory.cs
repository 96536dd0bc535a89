/*
 * Picks the card print service from MEF-imported candidates, preferring any real implementation
 * over an export flagged as a null object in its metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyvaTro.Abstract;
using CyvaTro.Efts.Properties;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Factory
{
	[Export(typeof(ICardPrintingFactory))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class CardPrintingFactory : ICardPrintingFactory
	{
		[ImportMany(typeof(ICardPrintService))]
		public IEnumerable<Lazy<ICardPrintService, INullObjectMetadata>> CardPrinting { get; set; }
		/// <summary>
		/// The first pass returns the first export that is not a null object, in import order. The
		/// second pass falls back to the first null object. Lazy.Value creates only the part that
		/// is returned. The call throws when neither kind is present.
		/// </summary>
		[NotNull]
		public ICardPrintService Create()
		{
			foreach (Lazy<ICardPrintService, INullObjectMetadata> val in CardPrinting)
			{
				if (!val.Metadata.IsNullObject)
					return val.Value;
			}
				
			foreach (Lazy<ICardPrintService, INullObjectMetadata> val in CardPrinting)
			{
				if (val.Metadata.IsNullObject)
					return val.Value;
			}
				
			throw new InvalidOperationException("The card printing service was missing");
		}
	}
}
