/*
 * Declares two events, calculate and addChildElementEventHandlers, which use the plain
 * EventHandler signature for subscribers.
 */
using System;

namespace EVRIVIK.Model
{
    public interface INotify
    {
        event EventHandler calculate;
        event EventHandler addChildElementEventHandlers;
    }

}
