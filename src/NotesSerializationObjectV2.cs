using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SimpleNotesAndScreenshots
{
	// This class stores screen captures (as byte[]), ink on the screen and ink notes (as byte[]) and text notes (as <string>s), each in an array, and creates a serialized object containing these arrays and the alignment (e.g. screen, notes only, screen and notes)
	[Serializable]
	public class NotesSerializationObjectV2 : SerializationBinder, ISerializable
	{
		private int alignment;

		// <image as bytes[]>
		private ArrayList screenArray;
		// <ink as bytes[]>
		private ArrayList inkOnScreenArray;
		// <text as string>
		private ArrayList textNotesArray;
		// <ink as bytes[]>
		private ArrayList inkNotesArray;

		// needed to serialize across dlls; binds only the types that a notes file, of either format, holds
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Matches on the full type name only. Both file formats and the Bitmap type are
			// listed, and any other type makes reading fail with SerializationException.
			foreach (Type t in new Type[] { typeof(NotesSerializationObjectV2), typeof(NotesSerializationObject), typeof(ArrayList), typeof(Bitmap) })
				if (t.FullName == typeName)
					return t;
			throw new SerializationException("Not in a notes file: " + typeName);
		}

		public NotesSerializationObjectV2()
		{
			screenArray=new ArrayList();
			inkOnScreenArray=new ArrayList();
			textNotesArray=new ArrayList();
			inkNotesArray=new ArrayList();
		}

		#region Public Methods
		public void setAlignment(int i)
		{
			alignment=i;
		}

		public int getAlignment()
		{
			return alignment;
		}
		
		public void addScreenBytes(byte[] newScreenBytes)
		{
			screenArray.Add(newScreenBytes);
		}
		
		public void addScreenBytes(byte[] newScreenBytes, int pos)
		{
			
			// Overwrites the entry at pos and does not shift the others. pos must be below Count,
			// or the call throws.
			screenArray[pos] = newScreenBytes;
		}

		public void insertScreenBytes(byte[] newScreenBytes, int pos)
		{
			screenArray.Insert(pos, newScreenBytes);
		}

		public void removeAtScreenBytes(int pos)
		{
			screenArray.RemoveAt(pos);
		}
		
		public Image getScreenIMAGE(int i)
		{
			if(screenArray[i]!=null)
			{
				// The stream is not disposed because a Bitmap built from a stream needs it for the
				// bitmap's lifetime. Bytes that GDI+ cannot decode make the constructor throw.
				MemoryStream ms = new MemoryStream((byte[])screenArray[i]);
				return new Bitmap(ms);
			}
			else
				return null;
			
		}
		
		/// <summary>
		/// Returns the stored array itself, so changes made by the caller alter the saved screen.
		/// </summary>
		public Byte[] getScreenBYTES(int i)
		{
			if(screenArray[i]!=null)
				return (byte[])screenArray[i];
			else
				return null;
			
		}
		
		public void addInkOnScreenBytes(byte[] newInk)
		{
			inkOnScreenArray.Add(newInk);
		}
		
		public void addInkOnScreenBytes(byte[] newInk, int pos)
		{
			inkOnScreenArray[pos] = newInk;
		}

		public void insertInkOnScreenBytes(byte[] newInk, int pos)
		{
			inkOnScreenArray.Insert(pos, newInk);
		}

		public void removeAtInkOnScreenBytes(int pos)
		{
			inkOnScreenArray.RemoveAt(pos);
		}
		
		public byte[] getInkOnScreenBytes(int i)
		{
			return (byte[])inkOnScreenArray[i];
		}
		
		public void addTextNotesString(string newText)
		{
			textNotesArray.Add(newText);
		}
		
		public void addTextNotesString(string newText, int pos)
		{
			textNotesArray[pos] = newText;
		}

		public void insertTextNotesString(string newText, int pos)
		{
			textNotesArray.Insert(pos, newText);
		}

		public void removeAtTextNotesString(int pos)
		{
			textNotesArray.RemoveAt(pos);
		}

		public string getTextNotesString(int i)
		{
			return (string)textNotesArray[i];
		}
		

		public void addInkNotesBytes(byte[] newInk)
		{
			inkNotesArray.Add(newInk);
		}
		
		/// <summary>
		/// Empties only the ink notes; the screens, ink on the screen and text notes are kept.
		/// </summary>
		public void clearInkNotesBytes()
		{
			inkNotesArray.Clear();
		}
		
		public void addInkNotesBytes(byte[] newInk, int pos)
		{
			inkNotesArray[pos] = newInk;
		}

		public void insertInkNotesBytes(byte[] newInk, int pos)
		{
			inkNotesArray.Insert(pos, newInk);
		}

		public void removeAtInkNotesBytes(int pos)
		{
			inkNotesArray.RemoveAt(pos);
		}
		
		public byte[] getInkNotesBytes(int i)
		{
			return (byte[])inkNotesArray[i];
		}



		/// <summary>
		/// Counts only the screens; the other three lists may differ in length.
		/// </summary>
		public int getSize()
		{
			return screenArray.Count;
		}
		#endregion

		#region Serialization Methods

		// The special constructor is used to deserialize values.
		public NotesSerializationObjectV2(SerializationInfo info, StreamingContext ctxt)
		{
			// Keys must match GetObjectData exactly; a missing key throws, so renaming one breaks
			// files already saved.
			alignment = (int)info.GetValue("Alignment", typeof(int));
			
			screenArray = (ArrayList)info.GetValue("ScreenArray", typeof(ArrayList));

			inkOnScreenArray = (ArrayList)info.GetValue("InkOnScreenArray", typeof(ArrayList));
			textNotesArray = (ArrayList)info.GetValue("TextNotesArray", typeof(ArrayList));
			inkNotesArray = (ArrayList)info.GetValue("InkNotesArray", typeof(ArrayList));
		}

		// Implement this method to serialize data. The method is called 
		// on serialization.
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("Alignment", alignment, typeof(int));
			info.AddValue("ScreenArray", screenArray, typeof(ArrayList));
			info.AddValue("InkOnScreenArray", inkOnScreenArray, typeof(ArrayList));
			info.AddValue("TextNotesArray", textNotesArray, typeof(ArrayList));
			info.AddValue("InkNotesArray", inkNotesArray, typeof(ArrayList));
		}

		#endregion
		
		// Clears all of the lists
		public void Clear()
		{
			// The alignment is kept.
			screenArray.Clear();
			inkOnScreenArray.Clear();
			textNotesArray.Clear();
			inkNotesArray.Clear();

			// Forces a collection so the memory of the cleared screen and ink arrays is reclaimed
			// now.
			GC.Collect();

		}

	}
}
