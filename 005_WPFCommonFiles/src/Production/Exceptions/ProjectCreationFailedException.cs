/*
 * Exception type for failed project creation. It derives from ProductionException, so handlers for
 * that base type also catch it, and its constructors only forward to the base.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Production.Exceptions;

[ExcludeFromCodeCoverage]
public class ProjectCreationFailedException : ProductionException
{
    public ProjectCreationFailedException() { }
    public ProjectCreationFailedException(string message) : base(message) { }
    public ProjectCreationFailedException(string message, Exception inner) : base(message, inner) { }
}
