using UnityEngine;
using System.IO;
using System;



using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Bson;

/// <summary>
/// Error handling main component, accessible at edit-time. Monitors and reports on application lifetimes, while the application is
/// out of the target user's hands. Collected data is forwarded to <see cref="ccParseManager"/>, for logging on remote storage solution.
/// 
/// Changes:
/// 
/// 1.0.0.16
/// - Update: API update to 1.0.0.16, which introduces support for File I/O operations and more complex JSON serialization-deserialization.
/// </summary>
public class ccErrorManager : MonoBehaviour 
{
   //------------------------------------------------------------------------+
   // STATIC LOCAL TYPES                                                     |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Internal mechanism for deserializing error information. Use queues to avoid cases of
   /// throttling, where an error being reporter would be discarded if there are many that are received
   /// simultaneously.
   /// </summary>
   private class ccError
   {
      /// <summary>
      /// Error severity: documentts situation.
      /// </summary>
      public LogType Type;
      
      /// <summary>
      /// What has happened, short description.
      /// </summary>
      public string Condition;
      
      /// <summary>
      /// Stack trace, giving insight into functions that were running at the time of error. Very important when debugging,
      /// where integrity of the running thread cannot be assured.
      /// </summary>
      public string StackTrace;
   }



   //------------------------------------------------------------------------+
   // VARIABLES: statics                                                     |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Static property for accessing this component. Using Singleton pattern
   /// to asset that only a single instance will be created.
   /// </summary>
   private static ccErrorManager _instance = null;
   
 
   
   //------------------------------------------------------------------------+
   // VARIABLES: serialized                                                  |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Whether error reporting is enabled in current scene. Necessity
   /// for toggling this will arise from the need to disable automatic
   /// error reporting.
   /// </summary>
   public bool IsErrorTrackingEnabled;
   

   //------------------------------------------------------------------------+
   // VARIABLES: instance                                                    |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Whether we are awaiting to report the first error received since
   /// the application entered the scene.
   /// </summary>
   private bool _isErrorPending;
   
   
   /// <summary>
   /// Whether we have already registered the log callback method, in order
   /// to only do it once.
   /// </summary>
   private bool _isCallbackRegistered;


   /// <summary>
   /// Internal storage for deserializing error data.
   /// </summary>
   /// <see cref="ccError"/>
   private Queue<ccError> _pendingErrors;
   
   	
	
   //------------------------------------------------------------------------+
   // PROPERTIES: statics                                                    |
   //------------------------------------------------------------------------+   
   /// <summary>
   /// Access to this component.
   /// </summary>
   public static ccErrorManager Instance 
   {
      get { return _instance; }
   }
   
   
   
   //------------------------------------------------------------------------+
   // PUBLIC INSTANCE METHODS                                                |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Performs the initialization step. This is the preferred instantiation
   /// pattern that should be used when subclassing, instead of the constructor.
   /// </summary>
   public void Awake() 
   {
      // The first instance becomes the singleton and gets its queue; later copies are destroyed.
      if(_instance == null)
      {	
         _instance = this;
         // init must run before any log arrives, since handleLog enqueues into the queue created
         // there.
         _instance.init();
         DontDestroyOnLoad(this.gameObject);
      } 
      else 
      {
         Destroy(this.gameObject);
      }             
   }
   

   /// <summary>
   /// Registers log callback in Unity's logging manager.
   /// </summary>
   private void OnEnable()
   {
      // The flag prevents registering twice while the component stays enabled. A duplicate, destroyed
      // in Awake, registers nothing.
      if(!_isCallbackRegistered && _instance == this)
      {
         _isCallbackRegistered = true;
         // This legacy API holds a single callback, so registering replaces any handler set
         // before.
         Application.RegisterLogCallback(handleLog);
         // This is a plain log message, so handleLog does not queue it.
         Debug.Log("ErrorManager: registered error handler");
      }
   }

   /// <summary>
   /// Resets the registration flag, so that the log callback is registered again once re-enabled.
   /// </summary>
   private void OnDisable()
   {
      // The callback stays registered while disabled. Errors keep queuing and are sent once Update
      // runs again.
      _isCallbackRegistered = false;
   }
   

   /// <summary>
   /// Main update hook into the component's processing life-cycle. This
   /// method is still not provided with a ccTimer instance, since in practical
   /// implementations, errors are processed immediately upon being submitted.
   /// </summary>
   public void Update() 
   {
      if(_isErrorPending)
      {
         // Without a ccParseManager, everything queued so far is dropped rather than kept for
         // later.
         if(ccParseManager.Instance == null) 
         {
            _pendingErrors.Clear();
            return;
         }
         
         ccError error = null;
         
         // Drains the whole queue in one frame, in arrival order.
         while(_pendingErrors.Count > 0)
         {
            error = _pendingErrors.Dequeue();
            
            // LogType.Error goes to LogError. Everything else queued, which handleLog limits to
            // Exception, goes to LogException.
            if(error.Type == LogType.Error)
            {
               ccParseManager.Instance.LogError(error.Condition, error.StackTrace);
            }
            else
            {
               ccParseManager.Instance.LogException(error.Condition, error.StackTrace);
            }
         }
         
         // reset status flag so we wait for new errors
         _isErrorPending = false;
      }
   }


   //------------------------------------------------------------------------+
   // INTERNAL METHODS                                                       |
   //------------------------------------------------------------------------+
   private void init()
   {
      _pendingErrors = new Queue<ccError>();
   }



   /// <summary>
   /// Registers error [1] or exception instance [4] into the list of pending errors, so that it can be processed by Parse as soon as possible.
   /// </summary>
   /// <remarks>
   /// Newly introduced exception handling as of 1.0.0.16, improves on the overall
   /// quality of the Errors dataset and mechanisms already established, by letting
   /// programmers inspect the system when (or, in most cases, shortly before) it crashes.
   /// </remarks>
   private void handleLog(string condition, string stackTrace, LogType type)
   {
      // Only Error and Exception are queued; Log, Warning and Assert messages are ignored.
      if(type == LogType.Error || type == LogType.Exception)
      {
         ccError error     = new ccError();
         error.Condition   = condition;
         error.StackTrace  = stackTrace;
         error.Type        = type;
         _pendingErrors.Enqueue(error);
         // Sending waits for the next Update, so nothing is sent from inside the log callback
         // itself.
         _isErrorPending   = true;
      }
   }
   
}
