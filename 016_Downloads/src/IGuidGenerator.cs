/*
 * Abstraction for obtaining new ids, implemented by GuidGenerator with Guid.NewGuid.
 */
using System;

namespace Downloads;

public interface IGuidGenerator
{
    Guid GetNewGuid();
}
