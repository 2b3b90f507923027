/*
 * Declares protobuf-net contracts for 15001 to 15005 as cs_/sc_ pairs, plus one cs_15501/sc_15501
 * pair. Most members are required ints encoded as varints, and repeated nested messages sit in
 * get-only lists filled in place on read. cs_15501 holds the only optional field, a string that is
 * left out of the output when it equals its declared default. shop_id appears in several of the
 * cs_ classes and also in sc_15001 at tag 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	[Serializable, ProtoContract(Name=@"cs_15001")]
	public class cs_15001 : IExtensible
	{
		private int _shop_id;
		[ProtoMember(1, IsRequired = true, Name=@"shop_id", DataFormat = DataFormat.TwosComplement)]
		public int shop_id
		{
			get { return _shop_id; }
			set { _shop_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15001")]
	public class sc_15001 : IExtensible
	{
		/// <summary>
		/// List of nested goods_info messages at tag 1. Readers add to this same instance, so the
		/// list is never null, even when no goods arrive.
		/// </summary>
		private readonly List<pb.goods_info> _goods_info = new List<pb.goods_info>();
		[ProtoMember(1, Name=@"goods_info", DataFormat = DataFormat.Default)]
		public List<pb.goods_info> goods_info
		{
			get { return _goods_info; }
		}
		/// <summary>
		/// refresh_cnt and refresh_time follow as required varints at tags 2 and 3. Both are
		/// written even when they are zero.
		/// </summary>
		private int _refresh_cnt;
		[ProtoMember(2, IsRequired = true, Name=@"refresh_cnt", DataFormat = DataFormat.TwosComplement)]
		public int refresh_cnt
		{
			get { return _refresh_cnt; }
			set { _refresh_cnt = value; }
		}
		private int _refresh_time;
		[ProtoMember(3, IsRequired = true, Name=@"refresh_time", DataFormat = DataFormat.TwosComplement)]
		public int refresh_time
		{
			get { return _refresh_time; }
			set { _refresh_time = value; }
		}
		/// <summary>
		/// shop_id sits at tag 4 here but at tag 1 in cs_15001. The two classes are therefore not
		/// byte-compatible, even though both carry a shop_id.
		/// </summary>
		private int _shop_id;
		[ProtoMember(4, IsRequired = true, Name=@"shop_id", DataFormat = DataFormat.TwosComplement)]
		public int shop_id
		{
			get { return _shop_id; }
			set { _shop_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_15002")]
	public class cs_15002 : IExtensible
	{
		private int _shop_id;
		[ProtoMember(1, IsRequired = true, Name=@"shop_id", DataFormat = DataFormat.TwosComplement)]
		public int shop_id
		{
			get { return _shop_id; }
			set { _shop_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15002")]
	public class sc_15002 : IExtensible
	{
		/// <summary>
		/// Required result int named ret. A value of 0 encodes as 0x08 0x00.
		/// </summary>
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_15003")]
	public class cs_15003 : IExtensible
	{
		/// <summary>
		/// goods_id takes tag 1 and shop_id takes tag 2. Tags, not names, decide which value lands
		/// in which property when bytes are read.
		/// </summary>
		private int _goods_id;
		[ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = DataFormat.TwosComplement)]
		public int goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}
		private int _shop_id;
		[ProtoMember(2, IsRequired = true, Name=@"shop_id", DataFormat = DataFormat.TwosComplement)]
		public int shop_id
		{
			get { return _shop_id; }
			set { _shop_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15003")]
	public class sc_15003 : IExtensible
	{
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_15004")]
	public class cs_15004 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15004")]
	public class sc_15004 : IExtensible
	{
		/// <summary>
		/// away_time and is_goblin_shop are both required ints. is_goblin_shop is not a bool, so
		/// values other than 0 and 1 pass through unchanged.
		/// </summary>
		private int _away_time;
		[ProtoMember(1, IsRequired = true, Name=@"away_time", DataFormat = DataFormat.TwosComplement)]
		public int away_time
		{
			get { return _away_time; }
			set { _away_time = value; }
		}
		private int _is_goblin_shop;
		[ProtoMember(2, IsRequired = true, Name=@"is_goblin_shop", DataFormat = DataFormat.TwosComplement)]
		public int is_goblin_shop
		{
			get { return _is_goblin_shop; }
			set { _is_goblin_shop = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_15005")]
	public class cs_15005 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15005")]
	public class sc_15005 : IExtensible
	{
		private int _refresh_warning;
		[ProtoMember(1, IsRequired = true, Name=@"refresh_warning", DataFormat = DataFormat.TwosComplement)]
		public int refresh_warning
		{
			get { return _refresh_warning; }
			set { _refresh_warning = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_15501")]
	public class cs_15501 : IExtensible
	{
		/// <summary>
		/// Starts as string.Empty, so the getter of a new instance returns an empty string rather
		/// than null.
		/// </summary>
		private string _key = string.Empty;
		/// <summary>
		/// Optional with DefaultValue(""), so protobuf-net omits the field while key equals that
		/// default. A key of "abc" writes 0x0A 0x03 followed by the three UTF-8 bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_15501")]
	public class sc_15501 : IExtensible
	{
		/// <summary>
		/// The award list at tag 1 precedes the required return at tag 2. Each item_get entry is
		/// written as its own length-prefixed record with key 0x0A.
		/// </summary>
		private readonly List<pb.item_get> _award = new List<pb.item_get>();
		[ProtoMember(1, Name=@"award", DataFormat = DataFormat.Default)]
		public List<pb.item_get> award
		{
			get { return _award; }
		}
		/// <summary>
		/// Required, so the result int is sent even when award holds no entries and the rest of the
		/// message is empty.
		/// </summary>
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
}
