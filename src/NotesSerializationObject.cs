using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// This class stores screen captures (as <Image>s), ink (as byte[]) and text (as <string>s), each in an array, and creates a serialized object containing these arrays and the alignment (e.g. screen, notes only, screen and notes)
	/// </summary>
	[Serializable]
	public class NotesSerializationObject : SerializationBinder, ISerializable
	{
		private int alignment;
		private ArrayList screenArray;
		private ArrayList inkArray;
		private ArrayList textArray;
		
		// needed to serialize across dlls
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Only the type name is used and the assembly name is ignored. A name without an
			// assembly is looked up in the calling assembly and mscorlib.
			return System.Type.GetType(typeName);
		}

		public NotesSerializationObject()
		{
			screenArray=new ArrayList();
			inkArray=new ArrayList();
			textArray=new ArrayList();
		}

		#region Public Methods
		/// <summary>
		/// Only stored and returned here; this class gives the value no range or meaning.
		/// </summary>
		public void setAlignment(int i)
		{
			alignment=i;
		}

		public int getAlignment()
		{
			return alignment;
		}
		
		public void addScreenGIF(Image newScreen)
		{
			screenArray.Add(newScreen);
		}
		
		/// <summary>
		/// Replaces the entry at pos and does not shift the others. pos must already exist, or the
		/// call throws.
		/// </summary>
		public void addScreenGIF(Image newScreen, int pos)
		{
			screenArray[pos] = newScreen;
		}

		public void insertScreenGIF(Image newScreen, int pos)
		{
			screenArray.Insert(pos, newScreen);
		}

		public void removeAtScreenGIF(int pos)
		{
			screenArray.RemoveAt(pos);
		}
		
		public Image getScreenGIF(int i)
		{
			// A stored null comes back as null. An index past the end throws.
			if(screenArray[i]!=null)
				return (Image)screenArray[i];
			else
				return null;
		}
		
		public void addInkBytes(byte[] newInk)
		{
			inkArray.Add(newInk);
		}
		
		public void addInkBytes(byte[] newInk, int pos)
		{
			inkArray[pos] = newInk;
		}

		public void insertInkBytes(byte[] newInk, int pos)
		{
			inkArray.Insert(pos, newInk);
		}

		public void removeAtInkBytes(int pos)
		{
			inkArray.RemoveAt(pos);
		}
		
		/// <summary>
		/// Throws if the entry is not a byte[]; a null entry passes through as null.
		/// </summary>
		public byte[] getInkBytes(int i)
		{
			return (byte[])inkArray[i];
		}
		
		public void addTextString(string newText)
		{
			textArray.Add(newText);
		}
		
		public void addTextString(string newText, int pos)
		{
			textArray[pos] = newText;
		}

		public void insertTextString(string newText, int pos)
		{
			textArray.Insert(pos, newText);
		}

		public void removeAtTextString(int pos)
		{
			textArray.RemoveAt(pos);
		}

		public string getTextString(int i)
		{
			return (string)textArray[i];
		}

		/// <summary>
		/// Counts only the screens; the ink and text lists are not checked against it.
		/// </summary>
		public int getSize()
		{
			return screenArray.Count;
		}
		#endregion

		#region Serialization Methods

		// The special constructor is used to deserialize values.
		public NotesSerializationObject(SerializationInfo info, StreamingContext ctxt)
		{
			// These keys must match the names written in GetObjectData. Renaming one stops files
			// already saved from being read.
			alignment = (int)info.GetValue("Alignment", typeof(int));
			screenArray = (ArrayList)info.GetValue("ScreenArray", typeof(ArrayList));
			inkArray = (ArrayList)info.GetValue("InkArray", typeof(ArrayList));
			textArray = (ArrayList)info.GetValue("TextArray", typeof(ArrayList));
		}

		// Implement this method to serialize data. The method is called 
		// on serialization.
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("Alignment", alignment, typeof(int));
			info.AddValue("ScreenArray", screenArray, typeof(ArrayList));
			info.AddValue("InkArray", inkArray, typeof(ArrayList));
			info.AddValue("TextArray", textArray, typeof(ArrayList));
		}

		#endregion
		
		
		// Clears all of the lists
		public void Clear()
		{
			// The alignment is kept.
			screenArray.Clear();
			inkArray.Clear();
			textArray.Clear();

		}

	}
}
