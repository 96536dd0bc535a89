/*
 * Selects the print settings override registered for a type-of-transaction code among MEF imports,
 * falling back to the null-object export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CyvaTro.Efts.Properties;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Abstract.Attributes;

namespace CyvaTro.Printing.Factory
{
	[Export(typeof(IPrintSettingsOverrideFactory))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class PrintSettingsOverrideFactory : IPrintSettingsOverrideFactory
	{
		[ImportMany(typeof(IPrintSettingsOverride))]
		public IEnumerable<Lazy<IPrintSettingsOverride, ITOTMetadata>> Overrides { get; set; }
		/// <summary>
		/// A real export wins only when its TOT metadata equals tot exactly, using ordinal string
		/// ==, so "ab" does not match "AB". With the default null argument, only a real export
		/// whose TOT is null matches. Otherwise the first null object is returned, and the call
		/// throws when there is none.
		/// </summary>
		[NotNull]
		public IPrintSettingsOverride Create(string tot = null)
		{
			foreach (Lazy<IPrintSettingsOverride, ITOTMetadata> val in Overrides)
			{
				if (!val.Metadata.IsNullObject && val.Metadata.TOT == tot)
					return val.Value;
			}
			
			foreach (Lazy<IPrintSettingsOverride, ITOTMetadata> val in Overrides)
			{
				if (val.Metadata.IsNullObject)
					return val.Value;
			}
			
			throw new InvalidOperationException("The print settings override service was missing");
		}
	}
}
