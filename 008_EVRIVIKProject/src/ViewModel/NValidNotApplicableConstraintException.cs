/*
 * An exception that carries, besides a message and an optional inner exception, a hierarchy key
 * name, which callers read through HierarchyKeyName.
 */
using System;
using System.Runtime.Serialization;

namespace EVRIVIK.Project.ViewModel
{
    [Serializable]
    class NValidNotApplicableConstraintException : Exception
        , ISerializable
    {
         /// <summary>
         /// Stays null when the parameterless constructor is used.
         /// </summary>
         string _hierarchyKeyName;

         public NValidNotApplicableConstraintException()
        { }

         public NValidNotApplicableConstraintException(string message, string hierarchyKeyName)
            : base(message)
        {
            _hierarchyKeyName = hierarchyKeyName;
        }

         public NValidNotApplicableConstraintException(string message, Exception inner, string hierarchyKeyName)
            : base(message, inner)
        {
            _hierarchyKeyName = hierarchyKeyName;
        }

         /// <summary>
         /// Restores the base exception data from serialized info and takes the key name from the
         /// third argument.
         /// </summary>
         public NValidNotApplicableConstraintException(SerializationInfo info,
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
