/*
 * Keeps an ordered list of Action objects and a table of named string variables, and lets callers
 * step through the actions with a cursor. SmartKey's one position field is shared by the four
 * navigation methods, so the order of calls decides which action comes back. Each of them returns
 * null when it has nothing to return. Variables are created by one call and changed by another, so
 * a name is stored once and then updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Fenvato.GDTools;
using Microsoft.Win32;
using Microsoft.VisualBasic;

namespace Fenvato.SpeedList
{
    public enum ActionType
    {
    }

    public class Action
    {
        private bool isEmpty = true;
        public List<Action> actions = new List<Action>();

        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
        }

        public ActionType Type { get; set; }
    }

    public class SmartKey
    {
        private string Origin = string.Empty;
        private Hashtable vars = new Hashtable();
        private List<Action> actions = new List<Action>();
        /// <summary>
        /// Index of the action GetNextAction returns next; -1 means no navigation has happened yet
        /// and is treated as 0.
        /// </summary>
        private int pos = -1;

        public SmartKey()
        {
        }

        /// <summary>
        /// Returns false and keeps the stored value when the name already exists; UpdateVar is the
        /// way to change it.
        /// </summary>
        public bool AddVar(string varName, string value)
        {
            bool rval = false;
            if (!vars.ContainsKey(varName))
            {
                vars.Add(varName, value);
                rval = true;
            }
            return rval;
        }

        public bool UpdateVar(string varName, string value)
        {
            bool rval = false;
            if (vars.ContainsKey(varName))
            {
                vars[varName] = value;
                rval = true;
            }
            return rval;
        }

        public string GetVar(string varName)
        {
            string rval = string.Empty;
            // An unknown name yields an empty string rather than null.
            if (vars.ContainsKey(varName))
            {
                rval = (string)vars[varName];
            }
            return rval;
        }

        public void AddAction(Action action)
        {
            actions.Add(action);
        }

        public Action GetNextAction()
        {
            if (pos < actions.Count && actions.Count > 0)
            {
                if (pos == -1) pos++;
                // Returns the element at pos and then advances: with three actions, two calls
                // return actions[0] and actions[1] and leave pos at 2.
                return actions[pos++];
            }
            // Error
            return null;
        }

        public Action GetPreviousAction()
        {
            if (pos < actions.Count && pos > 0)
            {
                // Steps back before reading, so after the two calls above this returns actions[1]
                // and leaves pos at 1.
                return actions[--pos];
            }
            // Error
            return null;
        }

        public Action GetFirstAction()
        {
            if (actions.Count > 0)
            {
                pos = 1;
                return actions[0];
            }
            // Error
            return null;
        }

        public Action GetLastAction()
        {
            if (actions.Count > 0)
            {
                pos = actions.Count;
                // Leaves pos at the last index, so with three actions a following
                // GetPreviousAction returns actions[1].
                return actions[--pos];
            }
            // Error
            return null;
        }
    }
}
