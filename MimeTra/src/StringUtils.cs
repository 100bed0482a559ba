/*
 * String helpers for picking or counting non-empty arguments, regex-based character removal and
 * character-class checks, and katakana-to-romaji conversion. The conversion reads the static
 * _kana2roman table, which the static constructor fills before the class is first used.
 * kanaToRomaji maps each character through the table, then rewrites the marker sequences the table
 * emits.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MimeTra
	{
	public class StringUtils
		{
		/// <summary>
		/// Maps a katakana or punctuation character to uppercase romaji or to a marker: '$'
		/// prefixes a small kana, "$&amp;" is the small tsu, "$?" is a kana with no output, and "-"
		/// is the long-vowel mark.
		/// </summary>
		private static Dictionary<char, String> _kana2roman = new Dictionary<char, string>();

		/// <summary>
		/// 配列に渡した文字列から、nullでもEmptyでもない初めての文字列を返す。
		/// </summary>
		/// <param name="args">文字列のパラメータ</param>
		/// <returns>nullでもEmptyでもない初めての文字列。見つからない場合は空文字列</returns>
		public static string NonNullEmpty(params string[] args)
			{
			foreach(string str in args)
				{
				if(!string.IsNullOrEmpty(str))
					{
					return str;
					}
				}
			return string.Empty;
			}

		/// <summary>
		/// 配列に渡した文字列のうち、nullでもEmptyでもない文字列が何個あるかを返す。
		/// </summary>
		/// <param name="args">文字列のパラメータ</param>
		/// <returns>nullでもEmptyでもない文字列の数</returns>
		public static int CountNonNullEmpty(params string[] args)
			{
			int count = 0;
			foreach(string str in args)
				{
				if(!string.IsNullOrEmpty(str))
					{
					count++;
					}
				}
			return count;
			}

		/// <summary>
		/// 文字列から指定文字を削除する
		/// </summary>
		/// <param name="s">元史量字列</param>
		/// <param name="pattern">削除する文字</param>
		/// <returns>指定文字を削除した文字列</returns>
		public static string RemoveChars(string s, string pattern)
			{
			// pattern goes unescaped inside [ ], so each of its characters is removed, not the
			// substring: RemoveChars("03-1234", "-") gives "031234"; a leading ^ or a ] in pattern
			// changes the set.
			Regex regex = new Regex("[" + pattern + "]");
			return regex.Replace(s, string.Empty);
			}

		/// <summary>
		/// 文字列から数字以外の文字を削除する
		/// </summary>
		/// <param name="s">元史量字列</param>
		/// <returns>数字以外の文字を削除した文字列</returns>
		public static string RemoveUnnumeric(string s)
			{
			// Only ASCII 0-9 survive; full-width digits are removed as well.
			Regex regex = new Regex("[^0-9]");
			return regex.Replace(s, string.Empty);
			}

		/// <summary>
		/// 文字列の中に特定文字が含まれているかどうか調べる
		/// </summary>
		/// <param name="s">調べる文字列</param>
		/// <param name="pattern">調べる文字列</param>
		/// <returns>調べる文字列が含まれていたらtrue</returns>
		public static bool Contains(string s, string pattern)
			{
			// True when any single character of pattern occurs in s, e.g. Contains("abc", "xc") is
			// true.
			Regex regex = new Regex(string.Format("[{0}]", pattern));
			return regex.IsMatch(s);
			}

		/// <summary>
		/// 文字列がASCIIコードのみで構成されているか
		/// </summary>
		/// <param name="s">文字列</param>
		/// <returns>ASCIIコードのみで構成されているならtrue</returns>
		public static bool IsAscii(string s)
			{
			// Printable range 0x20-0x7F only, so tab and line breaks fail; the + here and in the
			// checks below makes an empty string false.
			Regex regex = new Regex(@"^[\x20-\x7F]+$");
			return regex.IsMatch(s);
			}

		/// <summary>
		/// 文字列が全角・半角カタカナだけで構成されているか
		/// </summary>
		/// <param name="s">文字列</param>
		/// <returns>カタカナだけで構成されているならtrue</returns>
		public static bool IsKatakana(string s)
			{
			// Accepts any whitespace, the half-width block U+FF61-U+FF9F and the Katakana block,
			// which includes ー and ・.
			Regex regex = new Regex(@"^[\s\uFF61-\uFF9F\p{IsKatakana}]+$");
			return regex.IsMatch(s);
			}

		/// <summary>
		/// 文字列が全角カタカナだけで構成されているか
		/// </summary>
		/// <param name="s">文字列</param>
		/// <returns>全角カタカナだけで構成されているならtrue</returns>
		public static bool IsFullwidthKatakana(string s)
			{
			Regex regex = new Regex(@"^[\s\p{IsKatakana}]+$");
			return regex.IsMatch(s);
			}

		/// <summary>
		/// 文字列が半角カタカナだけで構成されているか
		/// </summary>
		/// <param name="s">文字列</param>
		/// <returns>半角カタカナだけで構成されているならtrue</returns>
		public static bool IsHalfwidthKatakana(string s)
			{
			// Only the ASCII space is allowed as whitespace, unlike the two checks above.
			Regex regex = new Regex(@"^[\x20\uFF61-\uFF9F]+$");
			return regex.IsMatch(s);
			}

		/// <summary>
		/// カタカナをローマ字に変換する。KONTAKT用。
		/// </summary>
		/// <param name="s">カタカナ文字列</param>
		/// <returns>ローマ字に変換された文字列</returns>
		private static string kanaToRomaji(string s)
			{
			// The first pass drops characters missing from the table, such as hiragana or ASCII,
			// silently. Example: キャット gives KI$YA$&TO.
			string str = string.Empty;
			string r_str;

			// 変換表に従って一文字ずつ中間表現に置き換える
			foreach(char c in s)
				{
				if(_kana2roman.ContainsKey(c))
					{
					str += _kana2roman[c];
					}
				}

			r_str = string.Empty;
			// The second pass copies the intermediate text and rewrites markers; cases that
			// consume following characters advance i themselves.
			for(int i = 0; i < str.Length; i++)
				{
				switch(str[i])
					{
				case '$':
					if(i < str.Length - 1)
						{
						switch(str[i + 1])
							{
						case '&':
							// Small tsu doubles the next letter: it is appended here and copied
							// again by the next loop step, so $&TO gives TTO; before C it adds T,
							// so $&CHI gives TCHI; at the end, or before a marker or long-vowel
							// mark, nothing is added.
							if(i < str.Length - 2)
								{
								char c3 = str[i + 2];

								if('C' == c3)
									{
									r_str += "T";
									}
								else if('$' == c3 || '-' == c3)
									{
									// ーは間に挟んで使われるので無視
									}
								else
									{
									r_str += ((char)c3).ToString();
									}
								}
							break;
						case 'Y':
							// 拗音処理
							if(0 < i)
								{
								if(2 <= r_str.Length && 'I' == r_str[r_str.Length - 1])
									{
									r_str = r_str.Remove(r_str.Length - 1);
									if('J' == r_str[r_str.Length - 1])
										{
										// JI -> JY は不要
										r_str += str[i + 2];
										}
									else if('H' == r_str[r_str.Length - 1] && 2 <= r_str.Length)
										{
										if('C' == r_str[r_str.Length - 2] || 'S' == r_str[r_str.Length - 2])
											{	// CHI -> CHY, SHI -> SHY また HI -> HY
											r_str += str[i + 2];
											}
										else
											{
											r_str += str[i + 1];
											r_str += str[i + 2];
											}
										}
									else
										{
										r_str += str[i + 1];
										r_str += str[i + 2];
										}
									}
								}
							// Together with the i++ below and the loop step, this consumes $, Y
							// and the vowel.
							i++;
							break;
						// $? (ヮ, ヵ, ヶ) writes nothing.
						case '?':
							break;
						default:
							if(0 < r_str.Length && 'U' == r_str[r_str.Length - 1])
								{
								r_str = r_str.Remove(r_str.Length - 1);
								r_str += "WH";
								}
							r_str += ((char)str[i + 1]).ToString();
							break;
							}
						// Skips the character after '$' that the cases above handled.
						i++;
						}
					break;
				// N before P, B or M is written as M: SHINBUN (シンブン) becomes SHIMBUN.
				case 'N':
					if(i < str.Length - 1 && ('P' == str[i + 1] || 'B' == str[i + 1] || 'M' == str[i + 1]))
						{
						r_str += "M";
						}
					else
						{
						r_str += ((char)str[i]).ToString();
						}
					break;
				// The long-vowel mark repeats the last output letter, so KO-HI- becomes KOOHII; at
				// the start it is dropped.
				case '-':
					if(0 < r_str.Length)
						{
						r_str += r_str[r_str.Length - 1];
						}
					break;
				default:
					r_str += ((char)str[i]).ToString();
					break;
					}
				}

			return r_str;
			}

		/// <summary>
		/// Runs once before the class is first used; Dictionary.Add throws on a repeated key, so
		/// each character may be added only once.
		/// </summary>
		static StringUtils()
			{
			_kana2roman.Add('ア', "A");
			_kana2roman.Add('イ', "I");
			_kana2roman.Add('ウ', "U");
			_kana2roman.Add('エ', "E");
			_kana2roman.Add('オ', "O");
			_kana2roman.Add('ァ', "$A");
			_kana2roman.Add('ィ', "$I");
			_kana2roman.Add('ゥ', "$U");
			_kana2roman.Add('ェ', "$E");
			_kana2roman.Add('ォ', "$O");
			_kana2roman.Add('カ', "KA");
			_kana2roman.Add('キ', "KI");
			_kana2roman.Add('ク', "KU");
			_kana2roman.Add('ケ', "KE");
			_kana2roman.Add('コ', "KO");
			_kana2roman.Add('ガ', "GA");
			_kana2roman.Add('ギ', "GI");
			_kana2roman.Add('グ', "GU");
			_kana2roman.Add('ゲ', "GE");
			_kana2roman.Add('ゴ', "GO");
			_kana2roman.Add('サ', "SA");
			_kana2roman.Add('シ', "SHI");
			_kana2roman.Add('ス', "SU");
			_kana2roman.Add('セ', "SE");
			_kana2roman.Add('ソ', "SO");
			_kana2roman.Add('ザ', "ZA");
			_kana2roman.Add('ジ', "JI");
			_kana2roman.Add('ズ', "ZU");
			_kana2roman.Add('ゼ', "ZE");
			_kana2roman.Add('ゾ', "ZO");
			_kana2roman.Add('タ', "TA");
			_kana2roman.Add('チ', "CHI");
			_kana2roman.Add('ツ', "TSU");
			_kana2roman.Add('テ', "TE");
			_kana2roman.Add('ト', "TO");
			_kana2roman.Add('ダ', "DA");
			_kana2roman.Add('ヂ', "JI");
			_kana2roman.Add('ヅ', "ZU");
			_kana2roman.Add('デ', "DE");
			_kana2roman.Add('ド', "DO");
			_kana2roman.Add('ッ', "$&");
			_kana2roman.Add('ナ', "NA");
			_kana2roman.Add('ニ', "NI");
			_kana2roman.Add('ヌ', "NU");
			_kana2roman.Add('ネ', "NE");
			_kana2roman.Add('ノ', "NO");
			_kana2roman.Add('ハ', "HA");
			_kana2roman.Add('ヒ', "HI");
			_kana2roman.Add('フ', "FU");
			_kana2roman.Add('ヘ', "HE");
			_kana2roman.Add('ホ', "HO");
			_kana2roman.Add('バ', "BA");
			_kana2roman.Add('ビ', "BI");
			_kana2roman.Add('ブ', "BU");
			_kana2roman.Add('ベ', "BE");
			_kana2roman.Add('ボ', "BO");
			_kana2roman.Add('パ', "PA");
			_kana2roman.Add('ピ', "PI");
			_kana2roman.Add('プ', "PU");
			_kana2roman.Add('ペ', "PE");
			_kana2roman.Add('ポ', "PO");
			_kana2roman.Add('マ', "MA");
			_kana2roman.Add('ミ', "MI");
			_kana2roman.Add('ム', "MU");
			_kana2roman.Add('メ', "ME");
			_kana2roman.Add('モ', "MO");
			_kana2roman.Add('ヤ', "YA");
			_kana2roman.Add('ユ', "YU");
			_kana2roman.Add('ヨ', "YO");
			_kana2roman.Add('ャ', "$YA");
			_kana2roman.Add('ュ', "$YU");
			_kana2roman.Add('ョ', "$YO");
			_kana2roman.Add('ラ', "RA");
			_kana2roman.Add('リ', "RI");
			_kana2roman.Add('ル', "RU");
			_kana2roman.Add('レ', "RE");
			_kana2roman.Add('ロ', "RO");
			_kana2roman.Add('ワ', "WA");
			_kana2roman.Add('ヰ', "WI");
			_kana2roman.Add('ヱ', "WE");
			_kana2roman.Add('ヲ', "WO");
			_kana2roman.Add('ン', "N");
			_kana2roman.Add('ヮ', "$?");
			_kana2roman.Add('ヴ', "V");
			_kana2roman.Add('ヵ', "$?");
			_kana2roman.Add('ヶ', "$?");
			_kana2roman.Add('ー', "-");
			_kana2roman.Add('ｰ', "-");					// 半角ー
			_kana2roman.Add('　', " ");					// 全角スペース
			_kana2roman.Add('。', ".");
			_kana2roman.Add('「', "[");
			_kana2roman.Add('」', "]");
			_kana2roman.Add('、', ",");
			_kana2roman.Add('・', ":");
			}
		}
	}
