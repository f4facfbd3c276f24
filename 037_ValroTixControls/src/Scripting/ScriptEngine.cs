using System;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using Jint;
using Jint.Native;

namespace ValroTix.Scripting
{
    /// <summary>
    /// Runs a custom table's script (JavaScript, through Jint) for a record form: the script is compiled and run once,
    /// then its functions onLoad(record, parent, form), onFieldChange(field, oldValue, newValue) and onClose(saving) are
    /// called where it defines them. The record and its parent record are handed to the script as they are.
    /// </summary>
    public sealed class ScriptEngine : IDisposable
    {
        Engine engine = new Engine();

        /// <summary>Compiles and runs the script; returns the errors' text, empty when there were none.</summary>
        public string Compile(string code, bool strict)
        {
            if (string.IsNullOrEmpty(code)) return "";
            try
            {
                engine.Execute(Engine.PrepareScript(code, strict: strict));
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public object CompileCode(string code, bool strict)
        {
            return Compile(code, strict);
        }

        public void OnLoad(CustomSubEntity record, CustomSubEntity parent, Form form)
        {
            Call("onLoad", JsValue.FromObject(engine, record), JsValue.FromObject(engine, parent), JsValue.FromObject(engine, form));
        }

        public void RaiseFieldChange(string field, string oldValue, string newValue)
        {
            Call("onFieldChange", field, oldValue, newValue);
        }

        public void OnClose(bool saving)
        {
            Call("onClose", saving);
        }

        /// <summary>The form closes: the script's onClose runs (saving: whether the record is saved).</summary>
        public void CloseScript(bool saving)
        {
            OnClose(saving);
        }

        void Call(string function, params JsValue[] arguments)
        {
            if (engine == null) return;
            JsValue target = engine.GetValue(function);
            if (target.IsUndefined() || !(target is Jint.Native.Function.Function)) return;
            engine.Invoke(function, arguments);
        }

        public void Dispose()
        {
            if (engine != null) engine.Dispose();
            engine = null;
        }
    }
}
