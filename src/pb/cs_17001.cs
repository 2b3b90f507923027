/*
 * Defines protobuf-net contracts for messages 17001 to 17005, with cs_ types carrying requests and
 * sc_ types carrying replies. Each class maps its properties to numbered wire fields through
 * ProtoMember, and those numbers must stay fixed for encoding to keep matching. Every class also
 * keeps an extension object, so fields it does not declare are not lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// Declares no fields, so an instance encodes to zero bytes unless its extension object holds
	/// unknown fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_17001")]
	public class cs_17001 : IExtensible
	{
		/// <summary>
		/// Extensible.GetExtensionObject creates this lazily only when createIfMissing is true. It
		/// stores fields that match no ProtoMember, so re-serializing writes them back.
		/// </summary>
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_17001")]
	public class sc_17001 : IExtensible
	{
		/// <summary>
		/// There is no setter, so protobuf-net appends decoded items into this existing list. It is
		/// therefore never null, and an empty list writes no field 1.
		/// </summary>
		private readonly List<pb.map_user> _user_list = new List<pb.map_user>();
		[ProtoMember(1, Name=@"user_list", DataFormat = DataFormat.Default)]
		public List<pb.map_user> user_list
		{
			get { return _user_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_17002")]
	public class cs_17002 : IExtensible
	{
		private pb.position _terminal = null;
		/// <summary>
		/// With IsRequired false and a null default, a null terminal omits field 1, and a message
		/// without it decodes to null.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"terminal", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.position terminal
		{
			get { return _terminal; }
			set { _terminal = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_17003")]
	public class sc_17003 : IExtensible
	{
		private pb.position _terminal = null;
		[ProtoMember(1, IsRequired = false, Name=@"terminal", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.position terminal
		{
			get { return _terminal; }
			set { _terminal = value; }
		}
		private long _user_id;
		/// <summary>
		/// IsRequired makes user_id be written even when it is 0. TwosComplement is a plain varint,
		/// so a negative id takes 10 bytes.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_17004")]
	public class sc_17004 : IExtensible
	{
		private long _user_id;
		[ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_17005")]
	public class cs_17005 : IExtensible
	{
		private pb.position _current = null;
		[ProtoMember(1, IsRequired = false, Name=@"current", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.position current
		{
			get { return _current; }
			set { _current = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_17005")]
	public class sc_17005 : IExtensible
	{
		private long _user_id;
		/// <summary>
		/// Unlike sc_17003, user_id is field 1 here and the position is field 2, so the numbers
		/// cannot be copied across the two types.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private pb.position _current = null;
		[ProtoMember(2, IsRequired = false, Name=@"current", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.position current
		{
			get { return _current; }
			set { _current = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
