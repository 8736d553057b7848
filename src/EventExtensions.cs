/*
 * Raise extensions call an EventHandler, EventHandler<T>, Action or Action<T> only when it is
 * non-null, so an event without subscribers is skipped.
 */
using UnityEngine;
using System;

/// <summary>
/// Convenience naming-based objects extension methods.
/// </summary>
public static class EventExtensions
{
   public static void Raise(this EventHandler handler, object sender, EventArgs args)
   {
      // The delegate is a parameter copy, so the check and call see one value.
      if(handler != null) { handler(sender, args); }
   }
	
	
   public static void Raise<T>(this EventHandler<T> handler, object sender, T args) 
      where T : EventArgs 
   {
      if(handler != null) { handler(sender, args); }
   }
	
	
   public static void Raise(this Action handler)
   {
      if(handler != null) { handler(); }
   }
	
	
   public static void Raise<T>(this Action<T> handler, T args)
   {
      if(handler != null) { handler(args); }
   }
}
