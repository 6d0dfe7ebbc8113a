/*
 * Exception types for failures during production: a general base and a watermark-specific
 * subclass, so any catch of ProductionException also receives watermark failures. Each type offers
 * the usual empty, message, and message-plus-inner constructors. Only the base has the
 * serialization constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Production
{
    [ExcludeFromCodeCoverage]
    public class ProductionException : Exception
    {
        public ProductionException()
        {
        }

        public ProductionException(string message) : base(message)
        {
        }

        public ProductionException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ProductionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    [ExcludeFromCodeCoverage]
    public class WatermarkFailedException : ProductionException
    {
        public WatermarkFailedException()
        {
        }

        public WatermarkFailedException(string message) : base(message)
        {
        }

        public WatermarkFailedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
