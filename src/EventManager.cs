/*
 * Wraps MessageKit so callers can register, post and clear integer-keyed messages. It also keeps
 * three id-keyed registries of view handlers for menu and game screens. Each getter returns the
 * handler set for that id. If none is set, it first creates and stores an empty handler, so
 * callers get a usable object before any screen registers, and a later Set call replaces that
 * placeholder.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31.MessageKit;
using TDTK;

  public class EventManager {
		/// <summary>
		/// Static registries keyed by id, default 0, so each entry stays until a Set call for the
		/// same id overwrites it.
		/// </summary>
		static Dictionary<int, IView> _viewHandlers = new Dictionary<int, IView>();
		static Dictionary<int, IGameView> _gViewHandlers = new Dictionary<int, IGameView>();
        static Dictionary<int, IGameViewNew> _gViewHandlersNew = new Dictionary<int, IGameViewNew>();

        /// <summary>
        /// The objID goes to MessageKit along with the handler; ClearListenerByObjID clears by the
        /// same kind of id.
        /// </summary>
        public static void ListenEvent (int messageType, Action handler, int objID=0) { Prime31.MessageKit.MessageKit.addObserver( messageType, handler, objID ); }
		public static void TriggerEvent (int messageType) { Prime31.MessageKit.MessageKit.post( messageType ); }

		public static void ClearListener(int messageType) { Prime31.MessageKit.MessageKit.clearMessageTable(messageType); }
		public static void ClearListenerByObjID(int objID) { Prime31.MessageKit.MessageKit.clearMessageTableByObjID(objID); }
		public static void ClearListeners() { Prime31.MessageKit.MessageKit.clearMessageTable(); }

		public static void SetViewHandler(IView viewHandler, int id=0){
			_viewHandlers[id]=viewHandler;
		}
		public static IView GetViewHandler(int id=0){
			// Storing the empty handler here means later calls for this id return that same
			// instance until SetViewHandler replaces it.
			if(!_viewHandlers.ContainsKey(id)) _viewHandlers[id]=new EmptyMenuViewHandler();
			return _viewHandlers[id];
		}
		
		//kept for backward compatibility
		public static void SetGameViewHandler(IGameView viewHandler, int id=0){ _gViewHandlers[id]=viewHandler; }
		public static IGameView GetGViewHandler(int id=0){
			if(!_gViewHandlers.ContainsKey(id)) _gViewHandlers[id]=new EmptyGameViewHandler();
			return _gViewHandlers[id];
		}

        public static void SetGameViewHandlerNew(IGameViewNew viewHandler, int id = 0) { _gViewHandlersNew[id] = viewHandler; }
        public static IGameViewNew GetGViewHandlerNew(int id = 0)
        {
            if (!_gViewHandlersNew.ContainsKey(id)) _gViewHandlersNew[id] = new EmptyGameViewHandlerNew();
            return _gViewHandlersNew[id];
        }
    }
