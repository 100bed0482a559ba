/*
 * Static path and file helpers: a writable-folder probe that creates and deletes a numbered temp
 * file, prefix swapping and trailing-separator handling for paths, shortening of a path with an
 * ellipsis until a caller's predicate accepts it, and extension-filtered file listing.
 * ChangeFilePath builds on IncludeTrailingPathDelimiter and ContainsPath, and both
 * trailing-separator helpers rely on IsPathDelimiter. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace MimeTra
	{
	public class ComFuncs
		{
		/// <summary>
		/// 書込み権のあるフォルダかどうか。ファイル／フォルダ名に禁則文字が使われているかも同時に判定する。
		/// </summary>
		/// <param name="path">書込みテストするフォルダのフルパス</param>
		/// <returns>書込み権があるフォルダならtrue</returns>
		public static bool WritableDirectory(string path)
			{
			bool result = false;
			// フォルダが存在しているかどうか
			if(Directory.Exists(path))
				{
				// GetTempFilename creates the file, so deleting it right away proves create and
				// delete rights; any exception, including its IOException when no name is free,
				// gives false.
				try
					{
					// 書込み権があるかどうか
					File.Delete(GetTempFilename(path));
					result = true;
					}
				catch
					{
					result = false;
					}
				}

			return result;
			}

		/// <summary>
		/// 上書きしても良いファイル名を取得する
		/// </summary>
		/// <param name="path">フォルダのパス（例：C:\Temp)</param>
		/// <returns>上書きしても良いファイルのフルパス（例：C:\Temp\TempFile.txt)</returns>
		public static string GetTempFilename(string path)
			{
			// The counter is formatted in hex, so tmp0.tmp through tmpFFFF.tmp are tried; the name
			// built when exNumber reaches 0x10000 is never checked.
			string template = Path.Combine(path, "tmp{0:X}.tmp");
			int exNumber = 0;
			string filename = string.Format(template, exNumber);
			bool hasFileName = false;

			do
				{
				if(!File.Exists(filename))
					{
					hasFileName = true;
					break;
					}
				filename = string.Format(template, ++exNumber);
				}
			while(!hasFileName && exNumber <= 0xffff);

			// The chosen file is created empty and left on disk; the caller must delete it, as
			// WritableDirectory does.
			if(hasFileName)
				{
				// 確実に作成・破棄を行うため、using文で Dispose を呼び出す
				using(File.Open(filename, FileMode.Create))
					{
					}
				}
			else
				{
				throw new IOException();
				}
			return filename;
			}

		/// <summary>
		/// filename中の，srcPathをdestPathに置き換える
		/// </summary>
		/// <param name="filename">置き換え対象のファイル名</param>
		/// <param name="srcPath">変更前のパス</param>
		/// <param name="destPath">変更後のパス</param>
		/// <returns>変更されたファイル名</returns>
		public static string ChangeFilePath(string filename, string srcPath, string destPath)
			{
			// The added separator keeps C:\a from matching C:\ab\x.txt. Example: C:\a\b\c.txt with
			// srcPath C:\a and destPath D:\x keeps b\c.txt and yields D:\x\b\c.txt.
			string srcPathIncluded = IncludeTrailingPathDelimiter(srcPath);

			string dest;
			if(ContainsPath(filename, srcPathIncluded))
				{
				dest = Path.Combine(destPath, filename.Remove(0, srcPathIncluded.Length));
				}
			else
				{
				// Outside srcPath the folders are dropped and only the file name is kept, so
				// C:\z\c.txt yields D:\x\c.txt.
				dest = Path.Combine(destPath, Path.GetFileName(filename));
				}

			return dest;
			}

		/// <summary>
		/// filenameが，pathを含んでいるかどうかを返す
		/// </summary>
		/// <param name="filename">検索対象ファイル名</param>
		/// <param name="path">検索するパス</param>
		/// <returns>含んでいるならtrue</returns>
		public static bool ContainsPath(string filename, string path)
			{
			// Case-insensitive text prefix test done on upper-cased copies of both strings.
			return filename.ToUpper().StartsWith(path.ToUpper());
			}

		/// <summary>
		/// 文字列の後ろにディレクトリ記号がなければディレクトリ記号を付け加えます
		/// </summary>
		/// <param name="s">ディレクトリ名</param>
		/// <returns>ディレクトリ名</returns>
		public static string IncludeTrailingPathDelimiter(string s)
			{
			// An empty string becomes a lone separator; since index 0 never counts, a lone
			// separator gets a second one.
			return IsPathDelimiter(s, s.Length - 1) ? s : s + Path.DirectorySeparatorChar;
			}

		/// <summary>
		/// 文字列の後ろにディレクトリ記号があれば取り除く
		/// </summary>
		/// <param name="s">ディレクトリ名</param>
		/// <returns>ディレクトリ名</returns>
		public static string ExcludeTrailingPathDelimiter(string s)
			{
			return IsPathDelimiter(s, s.Length - 1) ? s.Remove(s.Length - 1) : s;
			}

		/// <summary>
		/// 指定した文字列のindex番目にはディレクトリ記号があるかどうか
		/// </summary>
		/// <param name="s">指定する文字列</param>
		/// <param name="index">s中のindex</param>
		/// <returns>ディレクトリ記号ならtrue</returns>
		public static bool IsPathDelimiter(string s, int index)
			{
			// Out-of-range indexes, such as -1 from an empty string, and index 0 give false rather
			// than throwing.
			return (0 < index && index < s.Length && s[index] == Path.DirectorySeparatorChar);
			}

		/// <summary>
		/// パスを文字列に含められる（ContainableStringDelegate的に）よう省略する
		/// </summary>
		/// <param name="s">処理対象のパス</param>
		/// <param name="func">文字列が登録可能かどうかの判定関数</param>
		/// <returns>ContainableStringDelegate的に含められる文字列（パス）</returns>
		public static string EllipsisPathString(string s, ContainableStringDelegate func)
			{
			return EllipsisPathString(s, func, false);
			}

		/// <summary>
		/// パスを文字列に含められる（ContainableStringDelegate的に）よう省略する
		/// </summary>
		/// <param name="s">処理対象のパス</param>
		/// <param name="func">文字列が登録可能かどうかの判定関数</param>
		/// <param name="rightToLeft">右寄せで左を省略するかどうか</param>
		/// <returns>ContainableStringDelegate的に含められる文字列（パス）</returns>
		public static string EllipsisPathString(string s, ContainableStringDelegate func, bool rightToLeft)
			{
			string result = s;
			string[] tokens = s.Split(Path.DirectorySeparatorChar);					// tokenにファイルパスを分解して代入する
			int tCount = tokens.Length;

			// Two or fewer tokens leave no middle folder to drop, so s is returned unchanged.
			if(2 < tokens.Length)
				{
				//省略する文字数を調整する
				int rem = tCount - 2;
				// Each pass keeps one middle folder fewer until func accepts the text; at rem 0,
				// root\...\name is returned even if func still rejects it. Example C:\a\b\c\f.txt:
				// rem starts at 3, then C:\...\b\c\f.txt (C:\a\b\...\f.txt with rightToLeft),
				// C:\...\c\f.txt, C:\...\f.txt.
				while(!func(result) && 0 < rem)
					{
					rem--;

					if(0 < rem)
						{
						if(rightToLeft)
							{
							result = tokens[0] + Path.DirectorySeparatorChar
								+ string.Join(Path.DirectorySeparatorChar.ToString(), tokens, 1, rem) + "\\...\\" + tokens[tokens.Length - 1];
							}
						else
							{
							// Starting at index tCount - rem - 1 selects the rem folders just
							// before the file name.
							result = tokens[0] + "\\...\\" + string.Join(Path.DirectorySeparatorChar.ToString(),
								tokens, tCount - rem - 1, rem) + Path.DirectorySeparatorChar + tokens[tokens.Length - 1];
							}
						//残す文字数が0の時
						}
					else
						{
						result = tokens[0] + "\\...\\" + tokens[tokens.Length - 1];
						}
					}
				}
			return result;
			}

		/// <summary>
		/// 拡張子によってファイルだけ取得する
		/// </summary>
		/// <param name="path">取得対象のフォルダパス</param>
		/// <param name="extns">拡張子一覧</param>
		/// <returns>拡張子が一致したファイル名一覧</returns>
		public static string[] GetExtFiles(string path, params string[] extns)
			{
			List<string> result = new List<string>();
			try
				{
				string[] files = Directory.GetFiles(path);

				if(0 < extns.Length)
					{
					// For extns {"*.txt", "csv"} this builds .+\.(txt|csv)$, matched
					// case-insensitively against full paths; extension text goes into the pattern
					// unescaped.
					string pattern = ".+\\.(" + getExtnPattern(extns[0]);
					for(int i = 1; i < extns.Length; i++)
						{
						pattern += ("|" + getExtnPattern(extns[i]));
						}
					pattern += ")$";

					foreach(string file in files)
						{
						if(Regex.Match(file, pattern, RegexOptions.IgnoreCase).Success)
							{
							result.Add(file);
							}
						}
					}
				else
					{
					foreach(string file in files)
						{
						result.Add(file);
						}
					}
				}
			catch
				{
				}

			// Errors such as a missing folder are swallowed; a failed listing gives an empty
			// array.
			return result.ToArray();
			}

		/// <summary>
		/// Cuts through the first dot, so *.txt and .txt both give txt, and .tar.gz gives tar.gz.
		/// </summary>
		private static string getExtnPattern(string extn)
			{
			int index = extn.IndexOf('.');
			if(0 <= index)
				{
				return extn.Remove(0, index + 1);
				}
			else
				{
				return extn;
				}
			}
		}
	}
