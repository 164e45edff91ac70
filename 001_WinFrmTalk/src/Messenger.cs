using System;
using System.Collections.Generic;
using System.Linq;

namespace WinFrmTalk
{
    /// <summary>
    /// 消息通知: program-wide notifications by token ("update_normal_message", "delete_friend", ...).
    /// Send calls, on the sender's thread, every action registered for the same token whose
    /// message type is the type sent (or a base of it, when registered with derived = true).
    /// </summary>
    public class Messenger
    {
        private class Registration
        {
            public object Recipient;
            public object Token;
            public Type MessageType;
            public bool Derived;
            public Action<object> Action;
        }

        public static Messenger Default { get; } = new Messenger();

        private readonly List<Registration> registrations = new List<Registration>();

        public void Register<T>(object recipient, object token, Action<T> action, bool receiveDerivedMessages = false)
        {
            lock (registrations)
            {
                registrations.Add(new Registration { Recipient = recipient, Token = token, MessageType = typeof(T), Derived = receiveDerivedMessages, Action = m => action((T)m) });
            }
        }

        public void Send<T>(T message, object token)
        {
            Type sent = message == null ? typeof(T) : message.GetType();
            List<Registration> targets;
            lock (registrations)
            {
                targets = registrations.Where(r => Equals(r.Token, token)
                    && (r.MessageType == typeof(T) || r.MessageType == sent
                        || (r.Derived && r.MessageType.IsAssignableFrom(sent)))).ToList();
            }
            foreach (var r in targets)
            {
                r.Action(message);
            }
        }

        /// <summary>Removes every registration of this recipient.</summary>
        public void Unregister(object recipient)
        {
            lock (registrations)
            {
                registrations.RemoveAll(r => ReferenceEquals(r.Recipient, recipient));
            }
        }
    }
}
