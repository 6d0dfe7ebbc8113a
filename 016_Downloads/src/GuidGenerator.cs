/*
 * Supplies new ids from Guid.NewGuid through the IGuidGenerator interface.
 */
using System;


namespace Downloads;

public class GuidGenerator : IGuidGenerator
{
    public Guid GetNewGuid() => Guid.NewGuid();
}
