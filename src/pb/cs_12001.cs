/*
 * Declares more protobuf-net message contracts in the same pattern: properties bound to numbered
 * fields, getter-only lists filled in place when read, and an extension slot per class for
 * unrecognized fields. cs_12001, cs_12101 and cs_12102 declare no fields, so they encode to an
 * empty payload unless extension data was stored. cs_12099 has no sc_ partner and sc_12103 has no
 * cs_ partner. sc_12103 repeats sc_12101's exact field layout, so the same bytes parse as either.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// Empty contract. Its serialized form has length zero.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_12001")]
	public class cs_12001 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12001")]
	public class sc_12001 : IExtensible
	{
		/// <summary>
		/// Getter-only list of embedded item_info messages. Reading into a reused instance appends
		/// to it rather than clearing it first.
		/// </summary>
		private readonly List<pb.item_info> _item_list = new List<pb.item_info>();
		[ProtoMember(1, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.item_info> item_list
		{
			get { return _item_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12002")]
	public class cs_12002 : IExtensible
	{
		/// <summary>
		/// In these classes, tag numbers follow the alphabetical order of the field names, for
		/// example amount as 1 and item_id as 2. A new field needs a fresh number rather than a
		/// renumbering, because peers match fields by number.
		/// </summary>
		private int _amount;
		[ProtoMember(1, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		/// <summary>
		/// Typed long, while template_id elsewhere in this file is int. Varint encoding gives both
		/// the same bytes for small values.
		/// </summary>
		private long _item_id;
		[ProtoMember(2, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public long item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12002")]
	public class sc_12002 : IExtensible
	{
		private long _item_id;
		[ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public long item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _return;
		/// <summary>
		/// The keyword escape again. The wire name is return, under tag 2.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12003")]
	public class cs_12003 : IExtensible
	{
		/// <summary>
		/// Three required fields. hero_id and item_id are longs and user_num is an int, all
		/// varint-encoded.
		/// </summary>
		private long _hero_id;
		[ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private long _item_id;
		[ProtoMember(2, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public long item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _user_num;
		[ProtoMember(3, IsRequired = true, Name=@"user_num", DataFormat = DataFormat.TwosComplement)]
		public int user_num
		{
			get { return _user_num; }
			set { _user_num = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12003")]
	public class sc_12003 : IExtensible
	{
		private long _item_id;
		[ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
		public long item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _return;
		/// <summary>
		/// Same layout as sc_12002: item_id under tag 1 and return under tag 2.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12004")]
	public class cs_12004 : IExtensible
	{
		/// <summary>
		/// Single required int. A value of 7 encodes as 08 07.
		/// </summary>
		private int _template_id;
		[ProtoMember(1, IsRequired = true, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12004")]
	public class sc_12004 : IExtensible
	{
		private int _return;
		[ProtoMember(1, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12099")]
	public class cs_12099 : IExtensible
	{
		/// <summary>
		/// amount and template_id are both required ints under tags 1 and 2, with no list fields.
		/// </summary>
		private int _amount;
		[ProtoMember(1, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		private int _template_id;
		[ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12101")]
	public class cs_12101 : IExtensible
	{
		/// <summary>
		/// Another field-less contract. Only extension data could give it a non-empty body.
		/// </summary>
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12101")]
	public class sc_12101 : IExtensible
	{
		/// <summary>
		/// Carried as an int, not a bool, so any varint value is accepted. A value of 1 is written
		/// as 08 01.
		/// </summary>
		private int _is_today_sign;
		[ProtoMember(1, IsRequired = true, Name=@"is_today_sign", DataFormat = DataFormat.TwosComplement)]
		public int is_today_sign
		{
			get { return _is_today_sign; }
			set { _is_today_sign = value; }
		}
		private int _signed_times;
		[ProtoMember(2, IsRequired = true, Name=@"signed_times", DataFormat = DataFormat.TwosComplement)]
		public int signed_times
		{
			get { return _signed_times; }
			set { _signed_times = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_12102")]
	public class cs_12102 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12102")]
	public class sc_12102 : IExtensible
	{
		/// <summary>
		/// Two required ints. A default instance encodes as 08 00 10 00.
		/// </summary>
		private int _is_hero;
		[ProtoMember(1, IsRequired = true, Name=@"is_hero", DataFormat = DataFormat.TwosComplement)]
		public int is_hero
		{
			get { return _is_hero; }
			set { _is_hero = value; }
		}
		private int _return;
		[ProtoMember(2, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_12103")]
	public class sc_12103 : IExtensible
	{
		/// <summary>
		/// Identical tags and types to sc_12101. A payload from either class can be deserialized
		/// into the other without loss.
		/// </summary>
		private int _is_today_sign;
		[ProtoMember(1, IsRequired = true, Name=@"is_today_sign", DataFormat = DataFormat.TwosComplement)]
		public int is_today_sign
		{
			get { return _is_today_sign; }
			set { _is_today_sign = value; }
		}
		private int _signed_times;
		[ProtoMember(2, IsRequired = true, Name=@"signed_times", DataFormat = DataFormat.TwosComplement)]
		public int signed_times
		{
			get { return _signed_times; }
			set { _signed_times = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
