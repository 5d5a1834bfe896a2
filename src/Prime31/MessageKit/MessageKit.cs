using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.MessageKit
{
	/// <summary>
	/// Two-level table: message type, then object id, then a single handler. A message type can
	/// hold any number of ids, but each id holds only one handler.
	/// </summary>
	public static class MessageKit
	{
		// holds all of the message type observer pairings
		private static Dictionary<int, Dictionary<int, Action>> _messageTable = new Dictionary<int, Dictionary<int, Action>>();
		
		
		/// <summary>
        /// Registers the handler for the message type under the given object id
        /// </summary>
		/// <param name="messageType">Message type.</param>
		/// <param name="handler">Handler.</param>
        public static void addObserver( int messageType, Action handler, int objID = 0 )
		{
			Dictionary<int, Action> actionDict = null;
            if( !_messageTable.TryGetValue( messageType, out actionDict ) )
            {
                actionDict = new Dictionary<int, Action>();
				_messageTable.Add( messageType, actionDict );
			}

            // Assigning here replaces any handler already stored under this objID. Two observers
            // that both keep the default id 0 overwrite each other, so give them distinct ids.
            _messageTable[messageType][objID] = handler;
		}
		
		
		/// <summary>
		/// The handler argument is never compared. Removal goes by objID alone and removes whatever
		/// handler holds that id.
		/// </summary>
		public static void removeObserver( int messageType, Action handler, int objID = 0 )
		{
			Dictionary<int, Action> actionDict = null;
			if( _messageTable.TryGetValue( messageType, out actionDict ) )
			{
				if( actionDict.ContainsKey( objID ) )
				{
					actionDict.Remove( objID );
				}
			}
		}
		
		
		public static void post( int messageType )
		{
			Dictionary<int, Action> actionDict = null;
			if( _messageTable.TryGetValue( messageType, out actionDict ) )
            {
                // Handlers must not add or remove observers of this same type while it is being
                // posted. Changing the dictionary during this foreach throws
                // InvalidOperationException. Posting a type with no entry does nothing.
                foreach (int key in actionDict.Keys)
                    actionDict[key]();
			}
		}

        /// <summary>
        /// Removes the whole inner table, dropping every observer of that type.
        /// </summary>
        public static void clearMessageTable( int messageType )
        {
            if (_messageTable.ContainsKey(messageType))
                _messageTable.Remove(messageType);
        }

        /// <summary>
        /// Only inner entries are removed, so enumerating the outer keys stays valid. Types left
        /// with no observers stay in the table as empty entries.
        /// </summary>
        public static void clearMessageTableByObjID(int objID)
        {
            foreach (int key in _messageTable.Keys)
                if (_messageTable[key].ContainsKey(objID))
                    _messageTable[key].Remove(objID);
        }

        public static void clearMessageTable()
        {
            _messageTable.Clear();
		}


        /// <summary>
        /// For debug purpose If there are multi target objects observing a certain event
        /// This function will log out all of the target objects
        /// </summary>
        /// <param name="messageType">Observing message's type</param> 
        public static void LogObservers(int messageType)
        {
            // case 0: no observer
            if (!_messageTable.ContainsKey(messageType) || _messageTable[messageType].Count == 0)
            {
                Debug.Log("MessageType: " + messageType + " has no observers");
                return;
            }

            // case 1: at least one observer
            StringBuilder logBuilder = new StringBuilder();
            logBuilder.AppendLine("MessageType: " + messageType + " has " + _messageTable[messageType].Count + " Observers");
            foreach (var handler in _messageTable[messageType].Values)
            {
                logBuilder.AppendLine("Target: " + handler.Target + "\t Method: " + handler.Method);
            }

            Debug.Log(logBuilder.ToString());
        }
	}
}
