/*
 * Declares MEF export metadata that carries an optional TOT key alongside the null-object
 * metadata.
 */
using CyvaTro.Abstract;


namespace CyvaTro.Printing.Abstract.Attributes;
public interface ITOTMetadata : INullObjectMetadata
{
    string? TOT { get; }
}
