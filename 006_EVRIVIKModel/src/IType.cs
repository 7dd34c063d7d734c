using System;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    /// <summary>
    /// Type is the classification from EVRIVIK.Utilities, not System.Type.
    /// </summary>
    public interface IType
    {
        EVRIVIK.Utilities.Type Type { set; get; }
    }
}
