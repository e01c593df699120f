/*
 * Registers system-wide hot keys for a hidden native window and raises KeyPressed when that window
 * receives WM_HOTKEY. Hook and Unhook both build the registration id from the key and modifier
 * pair, so Unhook only works with the exact pair Hook was given.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GlobalHotkeys {
	/// <summary>
	/// Глобальные горячие клавиши: окно без рамки, которое регистрирует сочетания через RegisterHotKey и получает WM_HOTKEY.
	/// </summary>
	public class KeyboardHook : NativeWindow {
		const int WM_HOTKEY = 0x0312;

		[DllImport("user32.dll")]
		private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);
		[DllImport("user32.dll")]
		private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		public event EventHandler<KeyPressedEventArgs> KeyPressed;

		public KeyboardHook() {
			// The handle must exist because RegisterHotKey ties each hot key to a window handle.
			this.CreateHandle(new CreateParams() { Caption = "" });
		}

		public void Hook(Keys key, ModifierKeys modifier) {
			RegisterHotKey(this.Handle, HotKeyId(key, modifier), (uint)modifier, (uint)key);
		}

		public void Unhook(Keys key, ModifierKeys modifier) {
			UnregisterHotKey(this.Handle, HotKeyId(key, modifier));
		}

		private static int HotKeyId(Keys key, ModifierKeys modifier) {
			// Modifier in the upper bits, key in the low byte: Shift (4) with Keys.PrintScreen
			// (44) gives 4<<8 | 44 = 1068.
			return ((int)modifier << 8) | (int)key;
		}

		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);
			if (m.Msg == WM_HOTKEY && this.KeyPressed != null) {
				int lParam = (int)m.LParam;
				// For WM_HOTKEY the low word of lParam holds the modifiers and the high word holds
				// the virtual-key code, e.g. alt+Print arrives as 0x002C0001.
				this.KeyPressed(this, new KeyPressedEventArgs((ModifierKeys)(lParam & 0xFFFF), (Keys)(lParam >> 16)));
			}
		}
	}

	public class KeyPressedEventArgs : EventArgs {
		public KeyPressedEventArgs(ModifierKeys modifiers, Keys key) {
			this.Modifiers = modifiers;
			this.Key = key;
		}

		public ModifierKeys Modifiers { get; private set; }
		public Keys Key { get; private set; }
	}

	/// <summary>
	/// Модификаторы в значениях Win32: MOD_ALT = 1, MOD_SHIFT = 4.
	/// </summary>
	public enum ModifierKeys : uint {
		None = 0,
		Alt = 1,
		Shift = 4
	}
}
