/*
 * Turns one character code into simulated keystrokes on Windows CE by calling the native input
 * functions in coredll. A table indexed by the code gives the virtual-key code to press and a rule
 * for whether Shift is needed. SendVirtualKeys reads the Caps Lock toggle once per call and
 * applies that rule to decide on Shift. It then injects the press and release of the key, wrapped
 * in a Shift press and release when Shift is needed. No state is kept between calls except the
 * table, which each instance builds for itself.
 */
using System;

namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// File: SendKeys.cs
	/// 
	/// This class encapsulates the implementation of the SendKeys API for use in 
	/// sending keys to a Windows CE application.
	/// </summary>
	/// <remarks>
	/// This implementation is not very robust.  It might benefit by being extended to accept more complex sequences of keystrokes
	/// as in SendKeys on the desktop.
	/// 
	/// This implementation conforms to the US Keyboard Layout format
	/// </remarks>
	internal class SendKeys
	{
		/// <summary>
		/// Tells SendVirtualKeys when to hold Shift around the key. The first two values ignore
		/// Caps Lock. The last two depend on the Caps Lock toggle read at the moment of sending, so
		/// the same table entry can produce different keystrokes on different calls.
		/// </summary>
		public enum ShiftMode
		{
			/// <summary>
			/// Shift is never pressed. The table uses this for digits, space, carriage return and
			/// unshifted punctuation, and also for every unmapped entry, where it has no effect
			/// because nothing is sent.
			/// </summary>
			ShiftNever = 0,
			/// <summary>
			/// Shift is always pressed, whatever the Caps Lock state, since Caps Lock does not
			/// change the symbol keys. For example, code 33 is sent as virtual key 49 with Shift
			/// held.
			/// </summary>
			ShiftAlways = 1,
			/// <summary>
			/// Shift is pressed only when Caps Lock is off. The table uses this for upper-case
			/// letters: with Caps Lock on, the bare letter key already yields upper case, and
			/// adding Shift would turn it back to lower case.
			/// </summary>
			ShiftNotCapsLock = 2,
			/// <summary>
			/// Shift is pressed only when Caps Lock is on. The table uses this for lower-case
			/// letters, where Shift cancels the effect of Caps Lock.
			/// </summary>
			ShiftCapsLock = 3,
		};
		/// <summary>
		/// One table entry: the virtual-key code to press and the Shift rule that goes with it.
		/// Because this is a struct, the array stores the values inline, and reading an element
		/// returns a copy.
		/// </summary>
		public struct ASC2VK
		{
			/// <summary>
			/// Sets both fields as given, with no range check. A vk of 0 marks a character that has
			/// no key.
			/// </summary>
			public ASC2VK(int vk, ShiftMode shift)
			{
				// Both fields must be assigned here, because a struct constructor has to
				// initialise every field before it returns.
				Vk = vk; Shift = shift;
			}
			/// <summary>
			/// Virtual-key code to press, or 0 if the character is not sent. SendVirtualKeys casts
			/// it to a byte, so any value above 255 would be truncated. The largest value in the
			/// table is 222.
			/// </summary>
			public int Vk;
			/// <summary>
			/// Shift rule applied to this entry. Together with the Caps Lock state, it sets whether
			/// Shift wraps the key.
			/// </summary>
			public ShiftMode Shift;
		};
		/// <summary>
		/// Lookup table indexed directly by character code. It has entries 0 through 254, so its
		/// Length is 255, and that length is the bound SendVirtualKeys checks against. Code 13 is
		/// the only mapped control code. Codes 127 and above all have Vk 0. As a public instance
		/// field, it is built anew for each SendKeys object. Editing an entry changes the output
		/// only for that instance.
		/// </summary>
		public ASC2VK[] AscToVK = new ASC2VK[]
		{     
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   0 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   1 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   2 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   3 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   4 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   5 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   6 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   7 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   8  VK_BACK       
			new ASC2VK(0, ShiftMode.ShiftNever),                  //   9  VK_TAB        
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  10 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  11 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  12 
			new ASC2VK(13, ShiftMode.ShiftNever),                 //  13 VK_RETURN      Carriage Return
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  14 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  15 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  16 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  17 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  18 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  19 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  20 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  21 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  22 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  23 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  24 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  25 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  26 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  27 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  28 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  29 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  30 
			new ASC2VK(0, ShiftMode.ShiftNever),                  //  31 
			new ASC2VK(32, ShiftMode.ShiftNever),                 //  32 VK_SPACE      Space
			new ASC2VK(49, ShiftMode.ShiftAlways),                //  33 VK_1          !
			new ASC2VK(222, ShiftMode.ShiftAlways),               //  34 VK_OEM_7      "
			new ASC2VK(51, ShiftMode.ShiftAlways),                //  35 VK_3          #
			new ASC2VK(52, ShiftMode.ShiftAlways),                //  36 VK_4          $
			new ASC2VK(53, ShiftMode.ShiftAlways),                //  37 VK_5          %
			new ASC2VK(55, ShiftMode.ShiftAlways),                //  38 VK_7          &
			new ASC2VK(222, ShiftMode.ShiftNever),                //  39 VK_OME_7      '
			new ASC2VK(57, ShiftMode.ShiftAlways),                //  40 VK_9          (
			new ASC2VK(48, ShiftMode.ShiftAlways),                //  41 VK_0          )
			new ASC2VK(56, ShiftMode.ShiftAlways),                //  42 VK_8          *
			new ASC2VK(187, ShiftMode.ShiftAlways),               //  43 VK_OEM_PLUS   +
			new ASC2VK(188, ShiftMode.ShiftNever),                //  44 VK_OEM_COMMA  ,
			new ASC2VK(189, ShiftMode.ShiftNever),                //  45 VK_OEM_MINUS  -
			new ASC2VK(190, ShiftMode.ShiftNever),                //  46 VK_OEM_PERIOD .
			new ASC2VK(191, ShiftMode.ShiftNever),                //  47 VK_OEM_2      /
			new ASC2VK(48, ShiftMode.ShiftNever),                 //  48 VK_0          0
			new ASC2VK(49, ShiftMode.ShiftNever),                 //  49 VK_1          1
			new ASC2VK(50, ShiftMode.ShiftNever),                 //  50 VK_2          2
			new ASC2VK(51, ShiftMode.ShiftNever),                 //  51 VK_3          3
			new ASC2VK(52, ShiftMode.ShiftNever),                 //  52 VK_4          4
			new ASC2VK(53, ShiftMode.ShiftNever),                 //  53 VK_5          5
			new ASC2VK(54, ShiftMode.ShiftNever),                 //  54 VK_6          6
			new ASC2VK(55, ShiftMode.ShiftNever),                 //  55 VK_7          7
			new ASC2VK(56, ShiftMode.ShiftNever),                 //  56 VK_8          8
			new ASC2VK(57, ShiftMode.ShiftNever),                 //  57 VK_9          9
			new ASC2VK(186, ShiftMode.ShiftAlways),               //  58 VK_OEM_1      :
			new ASC2VK(186, ShiftMode.ShiftNever),                //  59 VK_OEM_1      ;
			new ASC2VK(188, ShiftMode.ShiftAlways),               //  60 VK_OEM_COMMA  <
			new ASC2VK(187, ShiftMode.ShiftNever),                //  61 VK_OEM_PLUS   =
			new ASC2VK(190, ShiftMode.ShiftAlways),               //  62 VK_OEM_PERIOD >
			new ASC2VK(191, ShiftMode.ShiftAlways),               //  63 VK_OEM_2      ?
			new ASC2VK(50, ShiftMode.ShiftAlways),                //  64 VK_2          @
			new ASC2VK(65, ShiftMode.ShiftNotCapsLock),           //  65 VK_A          A
			new ASC2VK(66, ShiftMode.ShiftNotCapsLock),           //  66 VK_B          B
			new ASC2VK(67, ShiftMode.ShiftNotCapsLock),           //  67 VK_C          C
			new ASC2VK(68, ShiftMode.ShiftNotCapsLock),           //  68 VK_D          D
			new ASC2VK(69, ShiftMode.ShiftNotCapsLock),           //  69 VK_E          E
			new ASC2VK(70, ShiftMode.ShiftNotCapsLock),           //  70 VK_F          F
			new ASC2VK(71, ShiftMode.ShiftNotCapsLock),           //  71 VK_G          G
			new ASC2VK(72, ShiftMode.ShiftNotCapsLock),           //  72 VK_H          H
			new ASC2VK(73, ShiftMode.ShiftNotCapsLock),           //  73 VK_I          I
			new ASC2VK(74, ShiftMode.ShiftNotCapsLock),           //  74 VK_J          J
			new ASC2VK(75, ShiftMode.ShiftNotCapsLock),           //  75 VK_K          K
			new ASC2VK(76, ShiftMode.ShiftNotCapsLock),           //  76 VK_L          L
			new ASC2VK(77, ShiftMode.ShiftNotCapsLock),           //  77 VK_M          M
			new ASC2VK(78, ShiftMode.ShiftNotCapsLock),           //  78 VK_N          N
			new ASC2VK(79, ShiftMode.ShiftNotCapsLock),           //  79 VK_O          O
			new ASC2VK(80, ShiftMode.ShiftNotCapsLock),           //  80 VK_P          P
			new ASC2VK(81, ShiftMode.ShiftNotCapsLock),           //  81 VK_Q          Q
			new ASC2VK(82, ShiftMode.ShiftNotCapsLock),           //  82 VK_R          R
			new ASC2VK(83, ShiftMode.ShiftNotCapsLock),           //  83 VK_S          S
			new ASC2VK(84, ShiftMode.ShiftNotCapsLock),           //  84 VK_T          T
			new ASC2VK(85, ShiftMode.ShiftNotCapsLock),           //  85 VK_U          U
			new ASC2VK(86, ShiftMode.ShiftNotCapsLock),           //  86 VK_V          V
			new ASC2VK(87, ShiftMode.ShiftNotCapsLock),           //  87 VK_W          W
			new ASC2VK(88, ShiftMode.ShiftNotCapsLock),           //  88 VK_X          X
			new ASC2VK(89, ShiftMode.ShiftNotCapsLock),           //  89 VK_Y          Y
			new ASC2VK(90, ShiftMode.ShiftNotCapsLock),           //  90 VK_Z          Z
			new ASC2VK(219, ShiftMode.ShiftNever),                //  91 VK_OEM_4      [
			new ASC2VK(220, ShiftMode.ShiftNever),                //  92 VK_OEM_5      \
			new ASC2VK(221, ShiftMode.ShiftNever),                //  93 VK_OEM_6      ]
			new ASC2VK(54, ShiftMode.ShiftAlways),                //  94 VK_6          ^
			new ASC2VK(189, ShiftMode.ShiftAlways),               //  95 VK_OEM_MINUS  _
			new ASC2VK(192, ShiftMode.ShiftNever),                //  96 VK_OEM_3      `
			new ASC2VK(65, ShiftMode.ShiftCapsLock),              //  97 VK_A          a
			new ASC2VK(66, ShiftMode.ShiftCapsLock),              //  98 VK_B          b
			new ASC2VK(67, ShiftMode.ShiftCapsLock),              //  99 VK_C          c
			new ASC2VK(68, ShiftMode.ShiftCapsLock),              // 100 VK_D          d
			new ASC2VK(69, ShiftMode.ShiftCapsLock),              // 101 VK_E          e
			new ASC2VK(70, ShiftMode.ShiftCapsLock),              // 102 VK_F          f
			new ASC2VK(71, ShiftMode.ShiftCapsLock),              // 103 VK_G          g
			new ASC2VK(72, ShiftMode.ShiftCapsLock),              // 104 VK_H          h
			new ASC2VK(73, ShiftMode.ShiftCapsLock),              // 105 VK_I          i
			new ASC2VK(74, ShiftMode.ShiftCapsLock),              // 106 VK_J          j
			new ASC2VK(75, ShiftMode.ShiftCapsLock),              // 107 VK_K          k
			new ASC2VK(76, ShiftMode.ShiftCapsLock),              // 108 VK_L          l
			new ASC2VK(77, ShiftMode.ShiftCapsLock),              // 109 VK_M          m
			new ASC2VK(78, ShiftMode.ShiftCapsLock),              // 110 VK_N          n
			new ASC2VK(79, ShiftMode.ShiftCapsLock),              // 111 VK_O          o
			new ASC2VK(80, ShiftMode.ShiftCapsLock),              // 112 VK_P          p
			new ASC2VK(81, ShiftMode.ShiftCapsLock),              // 113 VK_Q          q
			new ASC2VK(82, ShiftMode.ShiftCapsLock),              // 114 VK_R          r
			new ASC2VK(83, ShiftMode.ShiftCapsLock),              // 115 VK_S          s
			new ASC2VK(84, ShiftMode.ShiftCapsLock),              // 116 VK_T          t
			new ASC2VK(85, ShiftMode.ShiftCapsLock),              // 117 VK_U          u
			new ASC2VK(86, ShiftMode.ShiftCapsLock),              // 118 VK_V          v
			new ASC2VK(87, ShiftMode.ShiftCapsLock),              // 119 VK_W          w
			new ASC2VK(88, ShiftMode.ShiftCapsLock),              // 120 VK_X          x
			new ASC2VK(89, ShiftMode.ShiftCapsLock),              // 121 VK_Y          y
			new ASC2VK(90, ShiftMode.ShiftCapsLock),              // 122 VK_Z          z
			new ASC2VK(219, ShiftMode.ShiftAlways),               // 123 VK_OEM_4      {
			new ASC2VK(220, ShiftMode.ShiftAlways),               // 124 VK_OEM_5      |
			new ASC2VK(221, ShiftMode.ShiftAlways),               // 125 VK_OEM_6      }
			new ASC2VK(192, ShiftMode.ShiftAlways),               // 126 VK_OEM_3      ~
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 127 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 128 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 129 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 130 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 131 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 132 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 133 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 134 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 135 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 136 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 137 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 138 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 139 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 140 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 141 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 142 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 143 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 144 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 145 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 146 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 147 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 148 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 149 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 150 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 151 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 152 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 153 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 154 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 155 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 156 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 157 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 158 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 159 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 160 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 161 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 162 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 163 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 164 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 165 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 166 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 167 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 168 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 169 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 170 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 171 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 172 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 173 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 174 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 175 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 176 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 177 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 178 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 179 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 180 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 181 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 182 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 183 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 184 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 185 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 186 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 187 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 188 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 189 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 190 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 191 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 192 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 193 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 194 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 195 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 196 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 197 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 198 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 199 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 200 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 201 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 202 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 203 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 204 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 205 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 206 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 207 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 208 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 209 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 210 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 211 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 212 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 213 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 214 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 215 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 216 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 217 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 218 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 219 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 220 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 221 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 222 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 223 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 224 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 225 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 226 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 227 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 228 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 229 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 230 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 231 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 232 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 233 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 234 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 235 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 236 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 237 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 238 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 239 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 240 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 241 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 242 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 243 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 244 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 245 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 246 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 247 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 248 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 249 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 250 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 251 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 252 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 253 
			new ASC2VK(0, ShiftMode.ShiftNever),                  // 254	
		};
		/// <summary>
		/// Native call into coredll. For toggle keys such as Caps Lock, the low-order bit of the
		/// returned value is set while the toggle is on.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("coredll")]
		public static extern short GetKeyState(int vKey);
		/// <summary>
		/// Native call that injects one synthetic key event. bVk is the virtual-key code, bScan is
		/// a scan code, and the 0x0002 bit in dwFlags marks a key release. SendVirtualKeys always
		/// passes a reference to a zero IntPtr as the last argument.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("coredll")]
		public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, ref IntPtr fpCallBack);

		/// <summary>
		/// Sends one character as keystrokes. It returns false only when the code is outside the
		/// table, in which case nothing is injected. It returns true for every in-range code,
		/// including unmapped ones (Vk 0) for which no key events are sent. A true result therefore
		/// does not mean a key was typed.
		/// </summary>
		public bool SendVirtualKeys(uint bAsc)
		{
			// The bound is the table length, 255, so codes 255 and above are rejected instead of
			// throwing an index exception. The parameter is unsigned, so no negative index can
			// reach the array.
			if (bAsc >= AscToVK.Length)
				return false;
			// Nonzero means the key press must be wrapped in a Shift press and release. It starts
			// at 0, so a ShiftMode value outside the four named cases means no Shift.
			int shft = 0;
			// 0x14 is the Caps Lock virtual key. Masking with 0x01 keeps only the toggle bit, so
			// caps is 1 when Caps Lock is on and 0 when it is off. It is read once, so the state
			// at the moment of the call decides every branch below.
			int caps = GetKeyState(0x14) & 0x01;
			// Combines the entry's rule with the Caps Lock state to set shft.
			switch (AscToVK[bAsc].Shift)
			{
				// Caps Lock is ignored, and no Shift is added.
				case ShiftMode.ShiftNever: shft = 0; break;
				// Caps Lock is ignored, and Shift is always added.
				case ShiftMode.ShiftAlways: shft = 1; break;
				// Example: 'A' (65) with Caps Lock off gives caps 0, so shft is 1 and Shift plus
				// virtual key 65 is sent. With Caps Lock on, shft is 0 and virtual key 65 alone
				// already yields 'A'.
				case ShiftMode.ShiftNotCapsLock:
					if (caps != 0)
						shft = 0;
					else
						shft = 1;
					// Without this break the code would not compile, because C# does not allow
					// falling through into the next case section.
					break;
				// Example: 'a' (97) with Caps Lock on gives caps 1, so shft is 1 and Shift cancels
				// Caps Lock to give 'a'. With Caps Lock off, shft is 0 and the plain key 65 gives
				// 'a'.
				case ShiftMode.ShiftCapsLock:
					if (caps == 0)
						shft = 0;
					else
						shft = 1;
					// Ends the last case. Any other ShiftMode value falls out of the switch with
					// shft still 0.
					break;
			}
			// A zero pointer shared by all four keybd_event calls, which take it by reference.
			IntPtr pInfo = IntPtr.Zero;
			// The cast to byte keeps only the low eight bits of Vk. Every value in the table is at
			// most 222, so none is altered.
			byte vk = (byte)AscToVK[bAsc].Vk;
			// Unmapped entries skip injection entirely, so no Shift is pressed for them either.
			// Control codes other than 13, such as 8 and 9, end here, as do codes 127 to 254.
			if (vk != 0)
			{
				// Shift (virtual key 0x10) goes down before the character key, so it is already
				// held when the key press arrives. The flags are 0x0004 without the 0x0002 bit, so
				// this is a press event.
				if (shft != 0)
					keybd_event(0x10, 0x01, 0x0004, ref pInfo);
				// Press event for the character key, using the same flags and scan code 0x01 as
				// the Shift press.
				keybd_event(vk, 0x01, 0x0004, ref pInfo);
				// Release of the same key, using the 0x0002 key-up flag. Press and release are
				// sent back to back, so the key is never left down after the call.
				keybd_event(vk, 0x01, 0x0002, ref pInfo);
				// Shift is released only after the character key is up, so the key stays shifted
				// for its whole press. If this step were skipped, Shift would remain logically
				// held and would change the keys sent afterwards.
				if (shft != 0)
					keybd_event(0x10, 0x01, 0x0002, ref pInfo);
			}
			// Reports only that the code was inside the table, whether or not any keystroke was
			// injected.
			return true;
		}
	}
}
