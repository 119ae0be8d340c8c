using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BTWedge
{
    internal class Keyboard
    {
        public const uint VK_0 = 0x30, VK_1 = 0x31, VK_2 = 0x32, VK_3 = 0x33, VK_4 = 0x34, VK_5 = 0x35, VK_6 = 0x36, VK_7 = 0x37;
        public const uint VK_8 = 0x38, VK_9 = 0x39, VK_A = 0x41, VK_B = 0x42, VK_C = 0x43, VK_D = 0x44, VK_E = 0x45, VK_F = 0x46;
        public const uint VK_G = 0x47, VK_H = 0x48, VK_I = 0x49, VK_J = 0x4A, VK_K = 0x4B, VK_L = 0x4C, VK_M = 0x4D, VK_N = 0x4E;
        public const uint VK_O = 0x4F, VK_P = 0x50, VK_Q = 0x51, VK_R = 0x52, VK_S = 0x53, VK_T = 0x54, VK_U = 0x55, VK_V = 0x56;
        public const uint VK_W = 0x57, VK_X = 0x58, VK_Y = 0x59, VK_Z = 0x5A, VK_LBRACK = 0xDB, VK_RBRACK = 0xDD, VK_SEMI = 0xBA;
        public const uint VK_QUOTE = 0xDE, VK_BSLASH = 0xDC, VK_MINUS = 0xBD, VK_EQUAL = 0xBB, VK_COMMA = 0xBC, VK_PERIOD = 0xBE;
        public const uint VK_SLASH = 0xBF, VK_GRAVE = 0xC0, VK_CONTROL = 0x11, VK_SHIFT = 0x10, VK_TAB = 0x09, VK_RETURN = 0x0D;
        public const uint VK_ESCAPE = 0x1b, VK_SPACE = 0x20, VK_DELETE = 0x2e, VK_BACK = 0x08, VK_F1 = 0x70, VK_F2 = 0x71, VK_F3 = 0x72, VK_F4 = 0x73;
        public const uint VK_F5 = 0x74, VK_F6 = 0x75, VK_F7 = 0x76, VK_F8 = 0x77, VK_F9 = 0x78, VK_F10 = 0x79, VK_F11 = 0x7a, VK_F12 = 0x7b;

        /*INPUT structure telling SendInput that our input will be a key input*/
        private const uint INPUT_KEYBOARD = 1;


        /*INPUT struct we'll use to provide the scan code information to SendInput*/
        [StructLayout(LayoutKind.Sequential)]
        private struct KEYBOARD_INPUT
        {
            public uint type;
            public ushort vk;
            public ushort scanCode;
            public uint flags;
            public uint time;
            public uint extrainfo;
            public uint padding1;
            public uint padding2;
        }

        /*Extended key flag*/
        private const int KEY_EXTENDED = 0x1;

        /*Key up (break) flag*/
        private const uint KEY_UP = 0x2;

        /*Key silent flag*/
        private const uint KEY_SILENT = 0x4;

        private const uint KEYEVENTF_UNICODE = 0x0004;
        private const uint KEYEVENTF_SCANCODE = 0x0008;

        [DllImport("coredll.dll")]
        private static extern uint SendInput(uint numberOfInputs, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1)]  KEYBOARD_INPUT[] input, int structSize);

        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int MapVirtualKey(uint uCode, uint MapType);

        public static void SendKeyP(char cKey) { ushort skey = (byte)cKey; SendKey(skey, true); }
        public static void SendKeyP(int scanCode) { SendKey(scanCode, true); }
        public static void SendKeyR(char cKey) { ushort skey = (byte)cKey; SendKey(skey, false); }
        public static void SendKeyR(int scanCode) { SendKey(scanCode, false); }

        public static void SendKey(char cKey) { int skey = (byte)cKey; SendKey(skey, true); SendKey(skey, false); }

        public static void SendKey(int scanCode, bool press)
        {
            KEYBOARD_INPUT[] input = new KEYBOARD_INPUT[1];

            input[0].type = INPUT_KEYBOARD;

            input[0].flags |= KEYEVENTF_UNICODE;
            //0xe000 == KEY_EXTENDED
            if ((scanCode & 0xff00) == 0xe000)
                input[0].flags |= KEY_EXTENDED;

            if (press)
            {
                input[0].scanCode = (ushort)(scanCode & 0xff);
            }
            else //release
            {
                input[0].scanCode = (ushort)(scanCode & 0xff);
                input[0].flags |= KEY_UP;
            }

            uint result = SendInput(1, input, Marshal.SizeOf(input[0]));
            if (result != 1)
                throw new Exception("Could not send key: " + scanCode);
        }

        public static void SendKeys(string sKeys)
        {
            uint[,] vk_keys = new uint[,]
		{

			// Virtual Key values calling order: primary key + 
			// keys to be used in combination with primary key                                                      
			{0,    0,    0,    0,    0},
			{VK_CONTROL, VK_A,    0,    0,    0},		// SOH 0x01
			{VK_CONTROL, VK_B,    0,    0,    0},		// STX 0x02
			{VK_CONTROL, VK_C,    0,    0,    0},		// ETX 0x03
			{VK_CONTROL, VK_D,    0,    0,    0},		// EOT 0x04
			{VK_CONTROL, VK_E,    0,    0,    0},		// ENQ 0x05
			{VK_CONTROL, VK_F,    0,    0,    0},		// ACK 0x06
			{VK_CONTROL, VK_G,    0,    0,    0},		// BEL 0x07
			{VK_CONTROL, VK_H,    0,    0,    0},		// BS  0x08
			{VK_TAB,    0,    0,    0,    0},		// HT  0x09
			{VK_CONTROL, VK_J,    0,    0,    0},		// LF  0x0A
			{VK_CONTROL, VK_K,    0,    0,    0},		// VT  0x0B
			{VK_CONTROL, VK_L,    0,    0,    0},		// FF  0x0C
			{VK_RETURN,    0,    0,    0,    0},	    // CR  0x0D
			{VK_CONTROL, VK_N,    0,    0,    0},		// SO  0x0E
			{VK_CONTROL, VK_O,    0,    0,    0},		// SI  0x0F
			{VK_CONTROL, VK_P,    0,    0,    0},		// DLE 0x10
			{VK_CONTROL, VK_Q,    0,    0,    0},		// DC1 0x11
			{VK_CONTROL, VK_R,    0,    0,    0},		// DC2 0x12
			{VK_CONTROL, VK_S,    0,    0,    0},		// DC3 0x13
			{VK_CONTROL, VK_T,    0,    0,    0},		// DC4 0x14
			{VK_CONTROL, VK_U,    0,    0,    0},		// NAK 0x15
			{VK_CONTROL, VK_V,    0,    0,    0},		// SYN 0x16
			{VK_CONTROL, VK_W,    0,    0,    0},		// ETB 0x17
			{VK_CONTROL, VK_X,    0,    0,    0},		// CAN 0x18
			{VK_CONTROL, VK_Y,    0,    0,    0},		// EM  0x19
			{VK_CONTROL, VK_Z,    0,    0,    0},		// SUB 0x1A
			{VK_ESCAPE,    0,    0,    0,    0},		// ESC 0x1B
			{VK_CONTROL, VK_BSLASH,  0,    0,    0},		// FS  0x1C
			{VK_CONTROL, VK_RBRACK,  0,    0,    0},		// GS  0x1D
			{VK_CONTROL, VK_SHIFT, VK_6,  0,    0},		// RS  0x1E
			{VK_CONTROL, VK_SHIFT, VK_MINUS,0,    0},		// US  0x1F
			{VK_SPACE,    0,    0,    0,    0},		// SP  0x20
			{VK_SHIFT,  VK_1,    0,    0,    0},		// !   0x21
			{VK_SHIFT,  VK_QUOTE,  0,    0,    0},		// "   0x22
			{VK_SHIFT,  VK_3,    0,    0,    0},		// #   0x23
			{VK_SHIFT,  VK_4,    0,    0,    0},		// $   0x24
			{VK_SHIFT,  VK_5,    0,    0,    0},		// %   0x25
			{VK_SHIFT,  VK_7,    0,    0,    0},		// &   0x26
			{VK_QUOTE,    0,    0,    0,    0},		// '   0x27
			{VK_SHIFT,  VK_9,    0,    0,    0},		// (   0x28
			{VK_SHIFT,  VK_0,    0,    0,    0},		// )   0x29
			{VK_SHIFT,  VK_8,    0,    0,    0},		// *   0x2A
			{VK_SHIFT,  VK_EQUAL,  0,    0,    0},		// +   0x2B
			{VK_COMMA,    0,    0,    0,    0},		// ,   0x2C
			{VK_MINUS,    0,    0,    0,    0},		// -   0x2D
			{VK_PERIOD,    0,    0,    0,    0},		// .   0x2E
			{VK_SLASH,    0,    0,    0,    0},		// /   0x2F
			{VK_0,       0,    0,    0,    0},		// 0   0x30
			{VK_1,       0,    0,    0,    0},		// 1   0x31
			{VK_2,       0,    0,    0,    0},		// 2   0x32
			{VK_3,       0,    0,    0,    0},		// 3   0x33
			{VK_4,       0,    0,    0,    0},		// 4   0x34
			{VK_5,       0,    0,    0,    0},		// 5   0x35
			{VK_6,       0,    0,    0,    0},		// 6   0x36
			{VK_7,       0,    0,    0,    0},		// 7   0x37
			{VK_8,       0,    0,    0,    0},		// 8   0x38
			{VK_9,       0,    0,    0,    0},		// 9   0x39
			{VK_SHIFT,  VK_SEMI,   0,    0,    0},		// :   0x3A
			{VK_SEMI,    0,    0,    0,    0},		// ;   0x3B
			{VK_SHIFT,  VK_COMMA,  0,    0,    0},		// <   0x3C
			{VK_EQUAL,    0,    0,    0,    0},		// =   0x3D
			{VK_SHIFT,  VK_PERIOD, 0,    0,    0},		// >   0x3E
			{VK_SHIFT,  VK_SLASH,  0,    0,    0},		// ?   0x3F
			{VK_SHIFT,  VK_2,    0,    0,    0},		// @   0x40
			{VK_SHIFT,  VK_A,    0,    0,    0},		// A   0x41
			{VK_SHIFT,  VK_B,    0,    0,    0},		// B   0x42
			{VK_SHIFT,  VK_C,    0,    0,    0},		// C   0x43
			{VK_SHIFT,  VK_D,    0,    0,    0},		// D   0x44
			{VK_SHIFT,  VK_E,    0,    0,    0},		// E   0x45
			{VK_SHIFT,  VK_F,    0,    0,    0},		// F   0x46
			{VK_SHIFT,  VK_G,    0,    0,    0},		// G   0x47
			{VK_SHIFT,  VK_H,    0,    0,    0},		// H   0x48
			{VK_SHIFT,  VK_I,    0,    0,    0},		// I   0x49
			{VK_SHIFT,  VK_J,    0,    0,    0},		// J   0x4A
			{VK_SHIFT,  VK_K,    0,    0,    0},		// K   0x4B
			{VK_SHIFT,  VK_L,    0,    0,    0},		// L   0x4C
			{VK_SHIFT,  VK_M,    0,    0,    0},		// M   0x4D
			{VK_SHIFT,  VK_N,    0,    0,    0},		// N   0x4E
			{VK_SHIFT,  VK_O,    0,    0,    0},		// O   0x4F
			{VK_SHIFT,  VK_P,    0,    0,    0},		// P   0x50
			{VK_SHIFT,  VK_Q,    0,    0,    0},		// Q   0x51
			{VK_SHIFT,  VK_R,    0,    0,    0},		// R   0x52
			{VK_SHIFT,  VK_S,    0,    0,    0},		// S   0x53
			{VK_SHIFT,  VK_T,    0,    0,    0},		// T   0x54
			{VK_SHIFT,  VK_U,    0,    0,    0},		// U   0x55
			{VK_SHIFT,  VK_V,    0,    0,    0},		// V   0x56
			{VK_SHIFT,  VK_W,    0,    0,    0},		// W   0x57
			{VK_SHIFT,  VK_X,    0,    0,    0},		// X   0x58
			{VK_SHIFT,  VK_Y,    0,    0,    0},		// Y   0x59
			{VK_SHIFT,  VK_Z,    0,    0,    0},		// Z   0x5A
			{VK_LBRACK,   0,    0,    0,    0},		// [   0x5B
			{VK_BSLASH,   0,    0,    0,    0},		// \   0x5C
			{VK_RBRACK,   0,    0,    0,    0},		// ]   0x5D
			{VK_SHIFT,  VK_6,    0,    0,    0},		// ^   0x5E
			{VK_SHIFT,  VK_MINUS,  0,    0,    0},		// _   0x5F
			{VK_GRAVE,    0,    0,    0,    0},		// `   0x60
			{VK_A,       0,    0,    0,    0},		// a   0x61
			{VK_B,       0,    0,    0,    0},		// b   0x62
			{VK_C,       0,    0,    0,    0},		// c   0x63
			{VK_D,       0,    0,    0,    0},		// d   0x64
			{VK_E,       0,    0,    0,    0},		// e   0x65
			{VK_F,       0,    0,    0,    0},		// f   0x66
			{VK_G,       0,    0,    0,    0},		// g   0x67
			{VK_H,       0,    0,    0,    0},		// h   0x68
			{VK_I,       0,    0,    0,    0},		// i   0x69
			{VK_J,       0,    0,    0,    0},		// j   0x6A
			{VK_K,       0,    0,    0,    0},		// k   0x6B
			{VK_L,       0,    0,    0,    0},		// l   0x6C
			{VK_M,       0,    0,    0,    0},		// m   0x6D
			{VK_N,       0,    0,    0,    0},		// n   0x6E
			{VK_O,       0,    0,    0,    0},		// o   0x6F
			{VK_P,       0,    0,    0,    0},		// p   0x70
			{VK_Q,       0,    0,    0,    0},		// q   0x71
			{VK_R,       0,    0,    0,    0},		// r   0x72
			{VK_S,       0,    0,    0,    0},		// s   0x73
			{VK_T,       0,    0,    0,    0},		// t   0x74
			{VK_U,       0,    0,    0,    0},		// u   0x75
			{VK_V,       0,    0,    0,    0},		// v   0x76
			{VK_W,       0,    0,    0,    0},		// w   0x77
			{VK_X,       0,    0,    0,    0},		// x   0x78
			{VK_Y,       0,    0,    0,    0},		// y   0x79
			{VK_Z,       0,    0,    0,    0},		// z   0x7A
			{VK_SHIFT,  VK_LBRACK, 0,    0,    0},		// {   0x7B
			{VK_SHIFT,  VK_BSLASH, 0,    0,    0},		// |   0x7C
			{VK_SHIFT,  VK_RBRACK, 0,    0,    0},		// }   0x7D
			{VK_SHIFT,  VK_GRAVE, 0,    0,    0},		// ~   0x7E
			{VK_DELETE,   0,    0,    0,    0}		// DEL 0x7F
		};
            uint[,] scan_codes = new uint[,]
		{

			// This is the table of scan codes corresponding
			// to characters used in the previous virtual key
			// key codes table.  Since scan codes are OEM
			// specific, they may require customization
			{VK_SHIFT, 0x2a}, // SHIFT
			{VK_1,    0x2}, // 1
			{VK_2,    0x3}, // 2
			{VK_3,    0x4}, // 3
			{VK_4,    0x5}, // 4
			{VK_5,    0x6}, // 5
			{VK_6,    0x7}, // 6
			{VK_7,    0x8}, // 7
			{VK_8,    0x9}, // 8
			{VK_9,    0xA}, // 9
			{VK_0,    0xB}, // 0
			{VK_A,    0x1E}, // A
			{VK_B,    0x30}, // B
			{VK_C,    0x2E}, // C
			{VK_D,       0x20}, // D
			{VK_E,    0x12}, // E
			{VK_F,    0x21}, // F
			{VK_G,    0x22}, // G
			{VK_H,    0x23}, // H
			{VK_I,    0x17}, // I
			{VK_J,    0x24}, // J
			{VK_K,    0x25}, // K
			{VK_L,    0x26}, // L
			{VK_M,    0x32}, // M
			{VK_N,    0x31}, // N
			{VK_O,    0x18}, // O
			{VK_P,    0x19}, // P
			{VK_Q,     0x10}, // Q
			{VK_R,    0x13}, // R
			{VK_S,    0x1F}, // S
			{VK_T,       0x14}, // T
			{VK_U,       0x16}, // U
			{VK_V,    0x2F}, // V
			{VK_W,       0x11}, // W
			{VK_X,       0x2D}, // X
			{VK_Y,       0x15}, // Y
			{VK_Z,    0x2C}, // Z
			{VK_CONTROL, 0x1D}, // Control
			{VK_RETURN, 0x1c}, // Return
			{VK_TAB,    0x0F}, // Tab
			{VK_ESCAPE, 0x01}, // ESCAPE
			{VK_BACK,   0x0E},  // BACKSPACE
			{VK_F1,     0x3B},  // F1
			{VK_F2,     0x3C},  // F2
			{VK_F3,     0x3D},  // F3
			{VK_F4,     0x3E},  // F4
			{VK_F5,     0x3F},  // F5
			{VK_F6,     0x40},  // F6
			{VK_F7,     0x41},  // F7
			{VK_F8,     0x42},  // F8
			{VK_F9,     0x43},  // F9
			{VK_F10,    0x44},  // F10
			{VK_F11,    0x57},  // F11
			{VK_F12,    0x58},  // F12
			{VK_LBRACK, 0x1A}, // [
			{VK_RBRACK, 0x1B}, // ]
			{VK_SEMI,    0x27}, // ;
			{VK_QUOTE,  0x28}, // '
			{VK_BSLASH,    0x2b}, // \
			{VK_MINUS,  0x0C}, // -
			{VK_EQUAL,  0x0D}, // =
			{VK_COMMA,  0x33}, // ,
			{VK_PERIOD, 0x34},  // .
			{VK_SLASH,  0x35}, // /
			{VK_GRAVE,  0x29},  // `
			{VK_SPACE,  0x39},  // SPACE
			{VK_DELETE, 0x53},  // DELETE
			{0, 0}  // END MARKER
		};

            byte[] MyByte = Encoding.ASCII.GetBytes(sKeys);

            int iLen = MyByte.Length;
            ushort cKey = 0; ushort sPos = 0;
            bool fFound = false;

            for (int i = 0; i < iLen; i++)	// do for full buffer length
            {
                cKey = MyByte[i];  // read character to find as key code
                int j;

                KEYBOARD_INPUT[] keyboardInput = new KEYBOARD_INPUT[1];

                for (j = 0; (vk_keys[cKey, j] != 0) && (j < 5); j++)
                {
                    sPos = 0;			// start at top of key code table
                    int k = 0;			// reset index to key code table
                    fFound = false;			// reset found key code flag
                    while ((!fFound) && (scan_codes[k, 0] != 0))	// not at end
                    {
                        if (vk_keys[cKey, j] == scan_codes[k, 0])	// found key code
                        {
                            fFound = true;		// found key code in key table
                            sPos = (ushort)scan_codes[k, 1];		// get key code
                        }
                        k++;				// look at next key code and try again
                    }

                    if (fFound)
                    {
                        keyboardInput[0].type = INPUT_KEYBOARD;
                        keyboardInput[0].flags = KEYEVENTF_UNICODE;
                        keyboardInput[0].scanCode = sPos;
                        keyboardInput[0].vk = (ushort)vk_keys[cKey, j];
                        keyboardInput[0].time = 0;
                        keyboardInput[0].extrainfo = 0;

                        SendInput(1, keyboardInput, 28);
                    }
                }
                j--;			// get start at key used with shift-like key
                while (j >= 0)	// if not at start (j=0)
                {
                    sPos = 0;		// start with top of key code table
                    int k = 0;		// initialize index into key code table
                    fFound = false;		// reset find flag
                    while ((!fFound) && (scan_codes[k, 0] != 0))	// not at end of table
                    {
                        if (vk_keys[cKey, j] == scan_codes[k, 0])	// found key code in key table
                        {
                            fFound = true;		// set found key flag
                            sPos = (ushort)scan_codes[k, 1];	// use as position in key table
                        }
                        k++;	// read the next key code and try again
                    }
                    if (fFound)			// if we found key position in table
                    {
                        keyboardInput[0].type = INPUT_KEYBOARD;
                        keyboardInput[0].flags = KEY_UP;
                        keyboardInput[0].scanCode = sPos;
                        keyboardInput[0].vk = (ushort)vk_keys[cKey, j];
                        keyboardInput[0].time = 0;
                        keyboardInput[0].extrainfo = 0;

                        SendInput(1, keyboardInput, 28);
                    }
                    j--;	// if key found, use next key code in key table
                }
            }

        }
        public static void SendControl()
        {
            keybd_event((byte)VK_CONTROL, (byte)MapVirtualKey(VK_CONTROL, 0), (int)KEY_SILENT, 0);
            keybd_event((byte)VK_V, (byte)MapVirtualKey(VK_V, 0), (int)KEY_SILENT, 0);
            System.Threading.Thread.Sleep(100);
            keybd_event((byte)VK_V, (byte)MapVirtualKey(VK_V, 0), (int)KEY_UP, 0);
            keybd_event((byte)VK_CONTROL, (byte)MapVirtualKey(VK_CONTROL, 0), (int)KEY_UP, 0);
        }
    }
}
