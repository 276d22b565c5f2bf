/*
 * Message object that bundles the sending component, a function name and an optional payload. The
 * two-argument constructor leaves Data null, so receivers must handle a missing payload.
 */
using UnityEngine;
namespace Lanralin.Gaming.Engine {
    public class Notification {
        public Component Sender;
        public string FunctionName;
        public object Data;
        public Notification(Component sender, string functionName) {
            Sender = sender;
            FunctionName = functionName;
            Data = null;
        }
        public Notification(Component sender, string functionName, object data) {
            Sender = sender;
            FunctionName = functionName;
            Data = data;
        }
    }
}
