/*
 * An exception that carries, besides a message and an optional inner exception, a hierarchy key
 * name, which callers read through HierarchyKeyName.
 */
using System;
using System.Runtime.Serialization;

namespace EVRIVIK.Project.ViewModel
{
    [Serializable]
    class UCConstrtaintLongOrMissingException: Exception
        , ISerializable
    {
         /// <summary>
         /// Stays null when the parameterless constructor is used.
         /// </summary>
         string _hierarchyKeyName;

         public UCConstrtaintLongOrMissingException()
        { }

         public UCConstrtaintLongOrMissingException(string message, string hierarchyKeyName)
            : base(message)
        {
            _hierarchyKeyName = hierarchyKeyName;
        }

         public UCConstrtaintLongOrMissingException(string message, Exception inner, string hierarchyKeyName)
            : base(message, inner)
        {
            _hierarchyKeyName = hierarchyKeyName;
        }

         /// <summary>
         /// Restores the base exception data from serialized info and takes the key name from the
         /// third argument.
         /// </summary>
         public UCConstrtaintLongOrMissingException(SerializationInfo info,
                                   StreamingContext context, string hierarchyKeyName)
            : base(info, context) 
        {
            _hierarchyKeyName = hierarchyKeyName;
        }

         public string HierarchyKeyName
        {
            get { return _hierarchyKeyName; }
        }
    }
}
