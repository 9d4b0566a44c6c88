using System;
using System.IO;

namespace SevenZip
{
	///<summary>
	/// Provides the interface that you must use to set properties for compressing outside your assembly.
	///</summary>
	/// <example>
	///
	/// <code>
	/// using SevenZip;
	///
	/// CoderPropID[] propIDs = new CoderPropID[] { CoderPropID.DictionarySize };
	/// object[] props = new object[] { 1<<20 };
	/// </code></example>
	public interface ISetCoderProperties
    {
		/// <summary>
		/// Sets the coder`s properties.
		/// </summary>
		/// <param name="propIDs">Array of properties` identifiers from <see cref="CoderPropID"/>.</param>
		/// <param name="properties"></param>
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    };
	/// <summary>
	/// Provides the method for setting the coder properties in the stream outside the assembly..
	/// </summary>
	public interface IWriteCoderProperties
    {
		/// <summary>
		/// Writes the coder`s properties in the stream.
		/// </summary>
		/// <param name="outStream"></param>
		void WriteCoderProperties(Stream outStream);
    }

	/// <summary>
	/// Provides the method for setting the decoder properties outside the assembly.
	/// </summary>
    public interface ISetDecoderProperties
	{
		/// <summary>
		/// Sets the decoder`s properties.
		/// </summary>
		/// <param name="properties"></param>
		void SetDecoderProperties(byte[] properties);
	}

    /// <summary>
    /// Provides the method for reporting the progress of the coding process.
    /// </summary>
    public interface ICodeProgress
    {
        /// <summary>
        /// Sets the progress of the compressing process when the progress event occurs. 
        /// </summary>
        /// <param name="inSize">Size of the input stream.</param>
        /// <param name="outSize">Size of the output stream.</param>
        void SetProgress(Int64 inSize, Int64 outSize);
    };
}
