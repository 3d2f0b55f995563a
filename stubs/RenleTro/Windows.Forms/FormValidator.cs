// Stand-in for the outside company library's form helpers (RenleTro.Windows.Forms): not the
// vendor's code. FormValidator validates input controls: each Add* writes the initial value into
// the control, validates it at once and again on every change, marks an invalid control with a
// pink back colour (restored when valid) and raises ControlValidated with the result.
// BigMessageBox shows a message box (a plain MessageBox here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RenleTro.Windows.Forms
{
    public class FormValidator
    {
        public delegate void ControlValidatedDelegate(Control c, bool isValid);
        public delegate void MovingFocusToControlDelegate(Control c);
        public delegate bool CustomValidator(Control c);

        public event ControlValidatedDelegate ControlValidated;
        public event MovingFocusToControlDelegate MovingFocusToControl;

        private static readonly Color InvalidColor = Color.MistyRose;

        private class Entry
        {
            public Func<Control, bool> Check;
            public bool IsValid;
            public Color OriginalBackColor;
            public EventHandler ChangeHandler;
            public EventHandler EnterHandler;
        }

        private readonly Dictionary<Control, Entry> _entries = new Dictionary<Control, Entry>();

        public FormValidator() { }

        /// <summary>A blank control is valid unless required; otherwise the custom check decides.</summary>
        public void AddCustom(Control c, string initial, CustomValidator validator, bool required)
        {
            Add(c, initial, ctl =>
            {
                if (IsBlank(ctl)) return !required;
                return validator == null || validator(ctl);
            });
        }

        /// <summary>A blank control is valid unless required; otherwise the whole text must match the pattern.</summary>
        public void AddCustomRegEx(Control c, string initial, string regex, bool required)
        {
            Add(c, initial, ctl =>
            {
                if (IsBlank(ctl)) return !required;
                if (string.IsNullOrEmpty(regex)) return true;
                return Regex.IsMatch(ctl.Text.Trim(), "^(?:" + regex + ")$");
            });
        }

        /// <summary>A whole number in [min, max]; allowBlank accepts an empty control; hex reads the text as hexadecimal.</summary>
        public void AddInteger(Control c, int initial, int min, int max, bool allowBlank = false, bool hex = false)
        {
            Add(c, hex ? initial.ToString("X") : initial.ToString(CultureInfo.CurrentCulture), ctl =>
            {
                if (IsBlank(ctl)) return allowBlank;
                long v;
                bool ok = hex
                    ? long.TryParse(ctl.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)
                    : long.TryParse(ctl.Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out v);
                return ok && v >= min && v <= max;
            });
        }

        /// <summary>A number in [min, max] with at most the given count of decimals; allowBlank accepts an empty control.</summary>
        public void AddDouble(Control c, double initial, double min, double max, int decimals, bool allowBlank = false, bool allowExponent = false)
        {
            Add(c, initial.ToString(CultureInfo.CurrentCulture), ctl =>
            {
                if (IsBlank(ctl)) return allowBlank;
                string text = ctl.Text.Trim();
                NumberStyles styles = NumberStyles.Float;
                if (!allowExponent) styles &= ~NumberStyles.AllowExponent;
                double v;
                if (!double.TryParse(text, styles, CultureInfo.CurrentCulture, out v)) return false;
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                int at = text.IndexOf(sep, StringComparison.Ordinal);
                if (at >= 0 && decimals >= 0 && text.Length - at - sep.Length > decimals) return false;
                return v >= min && v <= max;
            });
        }

        /// <summary>A dotted IPv4 address.</summary>
        public void AddIPAddress(Control c, string initial)
        {
            Add(c, initial, ctl =>
            {
                string text = ctl.Text.Trim();
                string[] parts = text.Split('.');
                if (parts.Length != 4) return false;
                foreach (string p in parts)
                {
                    int v;
                    if (p.Length == 0 || p.Length > 3 || !int.TryParse(p, NumberStyles.None, CultureInfo.InvariantCulture, out v) || v > 255)
                        return false;
                }
                IPAddress addr;
                return IPAddress.TryParse(text, out addr);
            });
        }

        /// <summary>Any text that is not blank.</summary>
        public void AddNotBlank(Control c, string initial)
        {
            Add(c, initial, ctl => !IsBlank(ctl));
        }

        /// <summary>Stops validating the control and restores its colour.</summary>
        public void RemoveControl(Control c)
        {
            Entry e;
            if (c == null || !_entries.TryGetValue(c, out e)) return;
            Unhook(c, e);
            c.BackColor = e.OriginalBackColor;
            _entries.Remove(c);
        }

        /// <summary>Validates the control again and raises ControlValidated.</summary>
        public void ReValidateControl(Control c)
        {
            if (c != null && _entries.ContainsKey(c)) Validate(c);
        }

        public bool IsControlValid(Control c)
        {
            Entry e;
            return c != null && _entries.TryGetValue(c, out e) && e.IsValid;
        }

        public bool AllControlsAreValid()
        {
            foreach (Entry e in _entries.Values)
                if (!e.IsValid) return false;
            return true;
        }

        private void Add(Control c, string initial, Func<Control, bool> check)
        {
            if (c == null) return;
            RemoveControl(c);
            Entry e = new Entry { Check = check, OriginalBackColor = c.BackColor };
            e.ChangeHandler = (s, a) => Validate(c);
            e.EnterHandler = (s, a) => { MovingFocusToControl?.Invoke(c); };
            _entries[c] = e;
            if (initial != null) SetInitial(c, initial);
            ComboBox cb = c as ComboBox;
            if (cb != null) cb.SelectedIndexChanged += e.ChangeHandler;
            c.TextChanged += e.ChangeHandler;
            c.Enter += e.EnterHandler;
            Validate(c);
        }

        private static void SetInitial(Control c, string initial)
        {
            ComboBox cb = c as ComboBox;
            if (cb != null)
            {
                for (int i = 0; i < cb.Items.Count; i++)
                {
                    if (string.Equals(cb.GetItemText(cb.Items[i]), initial, StringComparison.OrdinalIgnoreCase))
                    {
                        cb.SelectedIndex = i;
                        return;
                    }
                }
                if (cb.DropDownStyle != ComboBoxStyle.DropDownList) cb.Text = initial;
                return;
            }
            c.Text = initial;
        }

        private void Unhook(Control c, Entry e)
        {
            ComboBox cb = c as ComboBox;
            if (cb != null) cb.SelectedIndexChanged -= e.ChangeHandler;
            c.TextChanged -= e.ChangeHandler;
            c.Enter -= e.EnterHandler;
        }

        private void Validate(Control c)
        {
            Entry e;
            if (!_entries.TryGetValue(c, out e)) return;
            bool valid;
            try { valid = e.Check(c); }
            catch (Exception) { valid = false; }
            e.IsValid = valid;
            c.BackColor = valid ? e.OriginalBackColor : InvalidColor;
            ControlValidated?.Invoke(c, valid);
        }

        private static bool IsBlank(Control c)
        {
            return string.IsNullOrWhiteSpace(c.Text);
        }
    }

    /// <summary>A message box for touch screens (a plain MessageBox in this stand-in).</summary>
    public static class BigMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
        }
    }
}
