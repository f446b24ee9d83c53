/*
 * Routes the program's events between panes through static events, so a pane can raise or handle
 * one without a reference to any other pane. Each event args class wraps one value, set in its
 * constructor and exposed read-only. Each Fire method checks for subscribers and then calls them
 * at once, on the caller's thread, in the order they subscribed. An exception thrown by a handler
 * reaches the caller of the Fire method and stops the handlers after it. The events are static, so
 * a handler stays subscribed until it is removed and keeps its target object alive that long.
 */
using System;
using Syvezo.Xml;
using Syvezo.RuleForge.Interfaces;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// Carries the program's events between the panes, so that no pane needs to know another.
    /// </summary>
    public static class EventBroker
    {
        #region Event Args
        /// <summary>
        /// Carries one path, such as a rule set's folder or an image's file, to handlers that take
        /// a path.
        /// </summary>
        public class PathEventArgs : EventArgs
        {
            private string path;

            public PathEventArgs(string path)
            {
                this.path = path;
            }

            public string Path
            {
                get { return this.path; }
            }
        }

        /// <summary>
        /// Carries one Element, passed on to handlers exactly as given.
        /// </summary>
        public class ElementEventArgs : EventArgs
        {
            private Element elementData;

            public ElementEventArgs(Element elementData)
            {
                this.elementData = elementData;
            }

            public Element ElementData
            {
                get { return this.elementData; }
            }
        }

        public class ElementPropertyWrapperEventArgs : EventArgs
        {
            private IPropertyWrapper<Element> elementWrapper;

            /// <summary>A null wrapper clears the selection.</summary>
            public ElementPropertyWrapperEventArgs(IPropertyWrapper<Element> elementWrapper)
            {
                this.elementWrapper = elementWrapper;
            }

            public IPropertyWrapper<Element> ElementWrapper
            {
                get { return this.elementWrapper; }
            }
        }

        public class MessageEventArgs : EventArgs
        {
            private string message;

            public MessageEventArgs(string message)
            {
                this.message = message;
            }

            public string Message
            {
                get { return this.message; }
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// These delegates take only the args object and no sender, unlike the two events below
        /// that use the standard EventHandler.
        /// </summary>
        public delegate void PathEventHandler(PathEventArgs pathEventArgs);
        public delegate void ElementEventHandler(ElementEventArgs eventArgs);
        public delegate void ElementPropertyWrapperEventHandler(ElementPropertyWrapperEventArgs eventArgs);
        public delegate void MessageEventHandler(MessageEventArgs eventArgs);
        #endregion

        #region Events
        public static event PathEventHandler RuleSetOpen;
        /// <summary>
        /// RuleSetClose carries no data, so it uses the standard EventHandler with a null sender.
        /// </summary>
        public static event EventHandler RuleSetClose;
        public static event ElementPropertyWrapperEventHandler RuleSetElementSelected;
        public static event PathEventHandler IconSelected;
        public static event PathEventHandler FrameSelected;
        public static event ElementEventHandler FrameDoubleClicked;
        public static event ElementEventHandler WindowClassDoubleClicked;
        public static event ElementEventHandler CustomDieDoubleClicked;
        /// <summary>
        /// ElementPropertyChanged also uses EventHandler; its sender, not the args, tells handlers
        /// what changed.
        /// </summary>
        public static event EventHandler ElementPropertyChanged;
        public static event MessageEventHandler DebugMessage;
        #endregion

        #region Fire Methods
        public static void FireRuleSetOpen(PathEventArgs pathEventArgs)
        {
            // The null check is needed because an event with no subscribers is null, and invoking
            // it would throw NullReferenceException; with no subscribers the call does nothing.
            if (RuleSetOpen != null) RuleSetOpen(pathEventArgs);
        }

        public static void FireRuleSetClose()
        {
            // The sender is always null and the args always EventArgs.Empty, so handlers cannot
            // tell which pane closed the rule set.
            if (RuleSetClose != null) RuleSetClose(null, EventArgs.Empty);
        }

        public static void FireRuleSetElementSelected(ElementPropertyWrapperEventArgs eventArgs)
        {
            if (RuleSetElementSelected != null) RuleSetElementSelected(eventArgs);
        }

        public static void FireIconSelected(PathEventArgs pathEventArgs)
        {
            if (IconSelected != null) IconSelected(pathEventArgs);
        }

        public static void FireFrameSelected(PathEventArgs pathEventArgs)
        {
            if (FrameSelected != null) FrameSelected(pathEventArgs);
        }

        public static void FireFrameDoubleClicked(ElementEventArgs eventArgs)
        {
            if (FrameDoubleClicked != null) FrameDoubleClicked(eventArgs);
        }

        public static void FireWindowClassDoubleClicked(ElementEventArgs eventArgs)
        {
            if (WindowClassDoubleClicked != null) WindowClassDoubleClicked(eventArgs);
        }

        public static void FireCustomDieDoubleClicked(ElementEventArgs eventArgs)
        {
            if (CustomDieDoubleClicked != null) CustomDieDoubleClicked(eventArgs);
        }

        /// <summary>The sender is what changed: an element or the pane that edited it.</summary>
        public static void FireElementPropertyChanged(object sender)
        {
            // The sender is passed on exactly as given; for example, CustomDieEditor passes the
            // customdie element it saved.
            if (ElementPropertyChanged != null) ElementPropertyChanged(sender, EventArgs.Empty);
        }

        public static void FireDebugMessage(MessageEventArgs messageEventArgs)
        {
            // FileBroker.Debug.WriteLine formats its text and sends it here; if the Output pane
            // has not subscribed, the message is dropped.
            if (DebugMessage != null) DebugMessage(messageEventArgs);
        }
        #endregion
    }
}
