/*
 * Exception type for failed renderer creation. It derives from ProductionException, so handlers
 * for that base type also catch it, and its constructors only forward to the base.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Production.Exceptions;

[ExcludeFromCodeCoverage]
public class RendererCreationFailedException : ProductionException
{
    public RendererCreationFailedException() { }
    public RendererCreationFailedException(string message) : base(message) { }
    public RendererCreationFailedException(string message, Exception inner) : base(message, inner) { }
}
