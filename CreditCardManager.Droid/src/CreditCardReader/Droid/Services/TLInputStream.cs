/*
 * Reads tag/length/value (TLV) data from a MemoryStream one part at a time and tracks nesting, so
 * each enclosing object knows how many of its value bytes have been used. TLInputStream decodes
 * tag and length bytes and reports each byte count to TLInputState. TLInputState keeps a stack of
 * open TLStruct entries: a tag pushes one, its length sets its size, and bytes read are charged to
 * the top entry. A full entry is popped and its length is charged to its parent. Callers must call
 * ReadTag, then ReadLength, then either ReadValue or another ReadTag for nested content. Flatten
 * is a separate helper that gathers a tree into one list.
 */
using System;
using System.Collections.Generic;

namespace CreditCardReader.Droid.Services
{
	public static class IEnumerableExtensions
	{
		/// <summary>
		/// Builds the list eagerly: all root items first, then for each root its child list
		/// followed by that list's descendants; roots A, B where A has child C give A, B, C.
		/// nextLevel must return a non-null sequence, since AddRange throws on null.
		/// </summary>
		public static IEnumerable<T> Flatten<T>(
			this IEnumerable<T> rootLevel,
			Func<T, IEnumerable<T>> nextLevel)
		{
			var accumulation = new List<T>();

			accumulation.AddRange(rootLevel);

			FlattenLevel(accumulation, rootLevel, nextLevel);

			return accumulation;
		}

		private static void FlattenLevel<T>(
			List<T> accumulation,
			IEnumerable<T> currentLevel,
			Func<T, IEnumerable<T>> nextLevel)
		{
			foreach (var entry in currentLevel)
			{
				var children = nextLevel(entry);
				accumulation.AddRange(children);
				FlattenLevel(accumulation, children, nextLevel);
			}
		}
	}
	public class TagAndLength
	{
		private int tag;
		private int length;

		public TagAndLength(
			int tag,
			int length)
		{
			this.tag = tag;
			this.length = length;
		}

		public int GetTag() { return tag; }

		public int GetLength() { return length; }

		public override string ToString()
		{
			return tag.ToString() + " length: " + length;
		}
	}
	/// <summary>
	/// Exactly one of the three flags is true at any time, and the top of the stack is the
	/// innermost open object.
	/// </summary>
	public class TLInputState
	{
		public TLInputState()
		{
			state = new Stack<TLStruct>();

			isAtStartOfTag = true;
			isAtStartOfLength = false;
			isReadingValue = false;
		}

		private TLInputState(
			Stack<TLStruct> state,
			bool isAtStartOfTag,
			bool isAtStartOfLength,
			bool isReadingValue)
		{
			this.state = state;
			this.isAtStartOfTag = isAtStartOfTag;
			this.isAtStartOfLength = isAtStartOfLength;
			this.isReadingValue = isReadingValue;
		}

		public bool IsAtStartOfTag() { return isAtStartOfTag; }

		public bool IsAtStartOfLength() { return isAtStartOfLength; }

		public bool IsProcessingValue() { return isReadingValue; }

		public int GetTag()
		{
			if (state.Count == 0)
				throw new Exception("Tag not yet read.");

			TLStruct tlStruct = state.Peek();
			return tlStruct.GetTag();
		}

		public int GetLength()
		{
			if (state.Count == 0)
				throw new Exception("Length not yet known.");

			TLStruct tlStruct = state.Peek();
			int length = tlStruct.GetLength();
			return length;
		}

		/// <summary>
		/// Unlike the other getters it has no empty check, so Stack.Peek throws
		/// InvalidOperationException when nothing is open.
		/// </summary>
		public int GetValueBytesProcessed()
		{
			TLStruct struc = state.Peek();
			return struc.GetValueBytesProcessed();
		}

		public int GetValueBytesLeft()
		{
			if (state.Count == 0)
				throw new Exception("Length of value is unknown.");

			TLStruct tlStruct = state.Peek();
			int length = tlStruct.GetLength();
			int valueBytesProcessed = tlStruct.GetValueBytesProcessed();
			return length - valueBytesProcessed;
		}

		/// <summary>
		/// The tag bytes belong to the enclosing object's value, so they are charged to the current
		/// top before the new object is pushed; this charge skips the completion check done by
		/// UpdateValueBytesProcessed.
		/// </summary>
		public void SetTagProcessed(
			int tag,
			int byteCount)
		{
			TLStruct tlStruct = new TLStruct(tag);

			if (state.Count != 0)
			{
				TLStruct prevTLStruct = state.Peek();
				prevTLStruct.UpdateValueBytesProcessed(byteCount);
			}

			state.Push(tlStruct);
			isAtStartOfTag = false;
			isAtStartOfLength = true;
			isReadingValue = false;
		}

		/// <summary>
		/// Switches to value reading without sizing the top entry, so its length stays int.MaxValue
		/// and ReadValue will refuse it.
		/// </summary>
		public void SetDummyLengthProcessed()
		{
			isAtStartOfTag = false;
			isAtStartOfLength = false;
			isReadingValue = true;
		}

		public void SetLengthProcessed(
			int length,
			int byteCount)
		{
			if (length < 0)
			{
				throw new Exception(
					"Cannot set negative length (length = " + length
						+ ", 0x" + length.ToString() + " for tag "
						+ GetTag().ToString() + ").");
			}

			// The new object is popped so that its length bytes are charged to the parent, not to
			// itself; a parent with 0 bytes processed reaches 2 after a 1-byte tag and a 1-byte
			// length.
			TLStruct tlStruct = state.Pop();

			if (state.Count != 0)
			{
				TLStruct prevTLStruct = state.Peek();
				prevTLStruct.UpdateValueBytesProcessed(byteCount);
			}

			tlStruct.SetLength(length);
			state.Push(tlStruct);

			isAtStartOfTag = false;
			isAtStartOfLength = false;
			isReadingValue = true;
		}

		/// <summary>
		/// When the innermost object fills up, it is popped and its whole length is charged to the
		/// parent by recursion, which can close several levels at once. For example, a parent of
		/// length 5 holds 2 bytes of child tag and length, and the child has length 3. Reading 3
		/// fills the child, and charging 3 to the parent brings it to 5, so the parent closes too.
		/// </summary>
		public void UpdateValueBytesProcessed(int byteCount)
		{
			if (state.Count == 0)
				return;

			TLStruct tlStruct = state.Peek();

			int length = tlStruct.GetLength();
			int valueBytesProcessed = tlStruct.GetValueBytesProcessed();
			int remaining = length - valueBytesProcessed;

			// Refuses to read past the end of the current object, so a value longer than its
			// declared container fails here.
			if (byteCount > remaining)
			{
				throw new Exception(
					"Cannot process " + byteCount
						+ " bytes! Only " + remaining
						+ " bytes left in this TLV object " + tlStruct);
			}

			tlStruct.UpdateValueBytesProcessed(byteCount);

			length = tlStruct.GetLength();
			if (tlStruct.GetValueBytesProcessed() == length)
			{
				state.Pop();

				UpdateValueBytesProcessed(length);

				isAtStartOfTag = true;
				isAtStartOfLength = false;
				isReadingValue = false;
			}
			else
			{
				isAtStartOfTag = false;
				isAtStartOfLength = false;
				isReadingValue = true;
			}
		}

		public override string ToString()
		{
			return state.ToString();
		}

		private Stack<TLStruct> state;

		private bool isAtStartOfTag;
		private bool isAtStartOfLength;
		private bool isReadingValue;

		private class TLStruct
		{
			public TLStruct(int tag)
			{
				this.tag = tag;
				// int.MaxValue means the length is not read yet, so remaining-byte checks cannot
				// fail before SetLengthProcessed.
				this.length = int.MaxValue;
				this.valueBytesRead = 0;
			}

			public void SetLength(int length)
			{
				this.length = length;
			}

			public int GetTag() { return tag; }

			public int GetLength() { return length; }

			public int GetValueBytesProcessed() { return valueBytesRead; }

			public void UpdateValueBytesProcessed(int n) { valueBytesRead += n; }

			public override string ToString()
			{
				return "[TLStruct " + tag.ToString() + ", " + length + ", " + valueBytesRead + "]";
			}

			private int tag;
			private int length;
			private int valueBytesRead;
		}
	}
	/// <summary>
	/// All reads go to the wrapped inputStream; these methods never use the base MemoryStream's own
	/// contents.
	/// </summary>
	public class TLInputStream : System.IO.MemoryStream
	{
		public TLInputStream(System.IO.MemoryStream inputStream)
		{
			this.bufferSize = 0;

			try { this.bufferSize = (int)inputStream.Length; }
			catch { }

			this.inputStream = inputStream;
			this.state = new TLInputState();
		}

		public int ReadTag()
		{
			// A tag may start at the top level or inside a value, where it is a nested child.
			if (!state.IsAtStartOfTag() && !state.IsProcessingValue())
			{
				throw new Exception("Not at start of tag");
			}
			int tag = -1;
			int numTagBytes = 0;
			int nextByte;
			int shortTag;

			try
			{
				nextByte = inputStream.ReadByte();
				numTagBytes++;
				// Bytes 0x00 and 0xFF are skipped as padding but still counted, so the parent's
				// byte count includes them.
				while (nextByte == 0x00 || nextByte == 0xFF)
				{
					nextByte = inputStream.ReadByte();
					numTagBytes++;
				}

				shortTag = nextByte & 0x1F;

				// Low five bits all set means the tag goes on in later bytes. Each byte is shifted
				// in by 8 bits until one has bit 7 clear, so bytes 9F 02 give tag 0x9F02.
				if (shortTag == 0x1F)
				{
					tag = nextByte;

					nextByte = inputStream.ReadByte();
					numTagBytes++;

					// At the end of the stream ReadByte gives -1, whose bits look like a tag that goes
					// on (also as the first byte); the read fails there instead.
					while ((nextByte & 0x80) == 0x80 && nextByte != -1)
					{
						tag <<= 8;
						tag |= nextByte & 0x7F;
						nextByte = inputStream.ReadByte();
						numTagBytes++;
					}

					if (nextByte == -1)
					{
						throw new System.IO.EndOfStreamException("The data ends before the tag does.");
					}

					tag <<= 8;
					tag |= (nextByte & 0x7F);
				}
				else
				{
					tag = nextByte;
				}

				state.SetTagProcessed(tag, numTagBytes);
				// The full tag is returned, not its low five bits.
				shortTag = tag;

			}
			catch (System.IO.IOException e)
			{
				throw e;
			}
			return shortTag;
		}

		/// <summary>
		/// Short form: a first byte below 0x80 is the length, so 0x1A gives 26. Long form: its low
		/// seven bits count the big-endian bytes that follow, so 81 C8 gives 200 and 82 01 00 gives
		/// 256. A -1 from ReadByte at the end of the stream makes the length negative, and
		/// SetLengthProcessed rejects that.
		/// </summary>
		public int ReadLength()
		{
			try
			{
				if (!state.IsAtStartOfLength())
				{
					throw new Exception("Not at start of length");
				}
				int numLengthBytes = 0;
				int currentByte = 0;

				int length;
				currentByte = inputStream.ReadByte();
				numLengthBytes++;
				if ((currentByte & 0x80) == 0)
				{
					length = currentByte;
				}
				else
				{
					int numBytes = (currentByte & 0x7F);
					length = 0;

					for (int i = 0; i < numBytes; i++)
					{
						currentByte = inputStream.ReadByte();
						numLengthBytes++;
						length <<= 8;
						length |= currentByte;
					}
				}

				state.SetLengthProcessed(length, numLengthBytes);
				return length;
			}
			catch (System.IO.IOException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Reads the whole declared value of the innermost object at once and charges it, which may
		/// close that object and its parents. The check against Available prevents a short read. A
		/// length left at int.MaxValue by SetDummyLengthProcessed always fails it.
		/// </summary>
		public byte[] ReadValue()
		{
			try
			{
				if (!state.IsProcessingValue())
				{
					throw new Exception("Not yet processing value!");
				}

				int length = state.GetLength();
				int available = Available();
				if (length > available)
				{
					throw new Exception(
						"Value length " + length
							+ " exceeds the " + available
							+ " bytes left in the stream.");
				}
				byte[] buffer = new byte[length];
				inputStream.Read(buffer, 0, length);
				state.UpdateValueBytesProcessed(length);
				return buffer;
			}
			catch (System.IO.IOException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Counts the bytes from the wrapped stream's current position to its end.
		/// </summary>
		public int Available()
		{
			return (int)(inputStream.Length - inputStream.Position);
		}

		public override void Close()
		{
			inputStream.Close();
			base.Close();
		}

		private const int MAX_BUFFER_LENGTH = 65535;
		private System.IO.MemoryStream inputStream;
		private int bufferSize;
		private TLInputState state;
	}
}
