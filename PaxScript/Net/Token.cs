using System;

namespace PaxScript.Net
{
	/// <summary>
	/// Summary description for Token.
	/// </summary>
	internal class Token
	{
		// текст лексемы, длина нужна структурам, использующим Token
		public string atext;
		public int position; // позиция начала лексемы в тексте
		public int length; // - и ее длина в buff !!!
		public int id; // идентификатор лексемы
		public TokenClass tokenClass; // класс лексемы
		private BaseScanner scanner;

		/// <summary>
		/// Конструктор создает нулевой Token
		/// </summary>
		/// <param name="scanner"></param>
		public Token(BaseScanner scanner)
		{
			position = 0;
			length = 0;
			this.scanner = scanner;
		}

		/// <summary>
		/// Копирует себя в лексему t
		/// </summary>
		/// <param name="t"></param>
		public void AssignTo(Token t)
		{
			// Only the span, id and class are copied. The target keeps its own scanner and atext,
			// so t.Text reads from t's scanner buffer.
			t.position = position;
			t.length = length;
			t.id = id;
			t.tokenClass = tokenClass;
		}

		public string Text
		{
			get
			{
				// position and length must describe a span inside the scanner's current buff;
				// Substring throws otherwise.
				return scanner.buff.Substring(position, length);
			}
		}

		public char Char
		{
			get
			{
				return scanner.buff[position];
			}
		}

		public int  Len
		{
			get
			{
				return length;
			}
		}
	}
}
