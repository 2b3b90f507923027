/*
 * Declares protobuf-net message contracts, paired by number as cs_ and sc_ classes, plus the
 * element types rob_rank, mini_hero_icon and user_brief that several sc_ messages carry in
 * repeated fields. None of the classes contains logic. protobuf-net reads the ProtoContract and
 * ProtoMember attributes by reflection and maps each property to its field number on the wire.
 * Scalars use plain TwosComplement varints, strings and nested messages are length-delimited, and
 * list properties are getter-only so the serializer fills the instance's own list. Each class
 * keeps an extension object in which protobuf-net stores fields it does not recognise, so they
 * survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// cs_16206 has no members, so it serializes to an empty payload apart from any unknown fields
	/// held in its extension object.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_16206")]
	public class cs_16206 : IExtensible
	{
		/// <summary>
		/// Stays null until protobuf-net meets an unknown field while reading, or a caller asks for
		/// it with createIfMissing set to true; Extensible.GetExtensionObject then creates it and
		/// stores it here through the ref.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference; protobuf-net calls it to stash unknown fields on read and to write them back
        /// on write.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16206 carries one repeated field whose elements are warlord_info messages.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16206")]
	public class sc_16206 : IExtensible
	{
		/// <summary>
		/// Readonly and getter-only, so protobuf-net appends decoded items to this existing list.
		/// Deserializing into an instance that already holds items adds to them rather than
		/// replacing them. Callers change the contents with Clear and Add, because the list cannot
		/// be reassigned.
		/// </summary>
		private readonly List<pb.warlord_info> _car_list = new List<pb.warlord_info>();
		/// <summary>
		/// Each element is written as its own field-1 entry: key byte 0x0A (field 1, wire type 2),
		/// then the element's byte length, then its bytes. An empty list writes nothing.
		/// </summary>
		[ProtoMember(1, Name=@"car_list", DataFormat = DataFormat.Default)]
		public List<pb.warlord_info> car_list
		{
			get { return _car_list; }
		}
		
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"cs_16207")]
	public class cs_16207 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16207 holds a single required int.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16207")]
	public class sc_16207 : IExtensible
	{
		private int _return;
		/// <summary>
		/// IsRequired = true makes the value get written even when it is 0. Value 0 gives the two
		/// bytes 08 00, which are key 0x08 (field 1, varint) and the value. Value 300 gives 08 AC
		/// 02. A negative value is sign-extended to 64 bits, so -1 needs ten bytes after the key.
		/// </summary>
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
	
	[Serializable, ProtoContract(Name=@"cs_16208")]
	public class cs_16208 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16208 has two required ints at fields 1 and 2. Both are always written, so even an
	/// all-zero message takes four bytes.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16208")]
	public class sc_16208 : IExtensible
	{
		private int _daily_copper;
		[ProtoMember(1, IsRequired = true, Name=@"daily_copper", DataFormat = DataFormat.TwosComplement)]
		public int daily_copper
		{
			get { return _daily_copper; }
			set { _daily_copper = value; }
		}
		private int _week_copper;
		/// <summary>
		/// The field number 2, not the property name or its position, identifies this value on the
		/// wire. Changing it breaks reading of data written with the old number.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"week_copper", DataFormat = DataFormat.TwosComplement)]
		public int week_copper
		{
			get { return _week_copper; }
			set { _week_copper = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    [Serializable, ProtoContract(Name = @"cs_16209")]
    public class cs_16209 : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// sc_16209 holds two lists of the same element type. Only the field numbers tell them apart,
    /// so swapping tags 1 and 2 would silently move entries from one list into the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sc_16209")]
    public class sc_16209 : IExtensible
    {
        private readonly List<pb.rob_rank> _rank_50 = new List<pb.rob_rank>();
        [ProtoMember(1, Name = @"rank_50", DataFormat = DataFormat.Default)]
        public List<pb.rob_rank> rank_50
        {
            get { return _rank_50; }
        }

        /// <summary>
        /// Entries of this list carry key byte 0x12 (field 2, wire type 2). Like rank_50, it is
        /// filled by appending on deserialize.
        /// </summary>
        private readonly List<pb.rob_rank> _user_near_rank = new List<pb.rob_rank>();
        [ProtoMember(2, Name = @"user_near_rank", DataFormat = DataFormat.Default)]
        public List<pb.rob_rank> user_near_rank
        {
            get { return _user_near_rank; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// rob_rank is the element type of both lists in sc_16209. All seven fields are required, so
    /// each one is written even when it is 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"rob_rank")]
	public class rob_rank : IExtensible
	{
		/// <summary>
		/// A long is a 64-bit varint. Ids up to 127 fit in one byte, while negative ids always take
		/// ten bytes.
		/// </summary>
		private long _user_id;
		[ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		/// <summary>
		/// Has no initializer, so the field is null until it is assigned or read from the wire.
		/// </summary>
		private string _nick_name;
		[ProtoMember(2, IsRequired = true, Name=@"nick_name", DataFormat = DataFormat.Default)]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private int _level;
		[ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _head_id;
		[ProtoMember(4, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private int _total_award;
		[ProtoMember(5, IsRequired = true, Name=@"total_award", DataFormat = DataFormat.TwosComplement)]
		public int total_award
		{
			get { return _total_award; }
			set { _total_award = value; }
		}
		private int _rank;
		[ProtoMember(6, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private int _pre_rank;
		[ProtoMember(7, IsRequired = true, Name=@"pre_rank", DataFormat = DataFormat.TwosComplement)]
		public int pre_rank
		{
			get { return _pre_rank; }
			set { _pre_rank = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// mini_hero_icon is the element type of icon_list in sc_16300, sc_16302 and sc_16303. It holds
	/// four required ints at fields 1 to 4.
	/// </summary>
	[Serializable, ProtoContract(Name=@"mini_hero_icon")]
	public class mini_hero_icon : IExtensible
	{
		private int _tmp_id;
		[ProtoMember(1, IsRequired = true, Name=@"tmp_id", DataFormat = DataFormat.TwosComplement)]
		public int tmp_id
		{
			get { return _tmp_id; }
			set { _tmp_id = value; }
		}
		private int _hero_lv;
		[ProtoMember(2, IsRequired = true, Name=@"hero_lv", DataFormat = DataFormat.TwosComplement)]
		public int hero_lv
		{
			get { return _hero_lv; }
			set { _hero_lv = value; }
		}
		private int _star;
		[ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = DataFormat.TwosComplement)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		private int _quality;
		[ProtoMember(4, IsRequired = true, Name=@"quality", DataFormat = DataFormat.TwosComplement)]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"cs_16300")]
	public class cs_16300 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16300 declares def_heros (field 6) before field 1. protobuf-net writes members in
	/// field-number order, so the order in the source does not change the bytes. The class mixes
	/// required fields, optional fields and three kinds of list.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16300")]
	public class sc_16300 : IExtensible
	{
		private readonly List<long> _def_heros = new List<long>();
		/// <summary>
		/// Each id is a separate entry with key byte 0x30 (field 6 shifted left by 3, wire type 0),
		/// followed by its varint.
		/// </summary>
		[ProtoMember(6, Name=@"def_heros", DataFormat = DataFormat.TwosComplement)]
		public List<long> def_heros
		{
			get { return _def_heros; }
		}
	
		private int _stage;
		[ProtoMember(1, IsRequired = true, Name=@"stage", DataFormat = DataFormat.TwosComplement)]
		public int stage
		{
			get { return _stage; }
			set { _stage = value; }
		}
		private int _point;
		[ProtoMember(2, IsRequired = true, Name=@"point", DataFormat = DataFormat.TwosComplement)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		private int _free_fresh_time;
		[ProtoMember(3, IsRequired = true, Name=@"free_fresh_time", DataFormat = DataFormat.TwosComplement)]
		public int free_fresh_time
		{
			get { return _free_fresh_time; }
			set { _free_fresh_time = value; }
		}
		private int _atk_times_all;
		[ProtoMember(4, IsRequired = true, Name=@"atk_times_all", DataFormat = DataFormat.TwosComplement)]
		public int atk_times_all
		{
			get { return _atk_times_all; }
			set { _atk_times_all = value; }
		}
		private int _atk_times_left;
		[ProtoMember(5, IsRequired = true, Name=@"atk_times_left", DataFormat = DataFormat.TwosComplement)]
		public int atk_times_left
		{
			get { return _atk_times_left; }
			set { _atk_times_left = value; }
		}
		/// <summary>
		/// IsRequired = false together with DefaultValue(0) makes protobuf-net skip this field when
		/// the value is 0. A message without the field reads back as the initializer value 0. The
		/// initializer and DefaultValue must agree. If DefaultValue were 5 and the initializer 0, a
		/// stored 5 would be omitted and read back as 0.
		/// </summary>
		private int _head_id = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		/// <summary>
		/// Starts as string.Empty to match DefaultValue(""). An empty name is therefore not
		/// written, and an absent field reads back as "" rather than null.
		/// </summary>
		private string _user_name = string.Empty;
		[DefaultValue("")]
		[ProtoMember(8, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
		public string user_name
		{
			get { return _user_name; }
			set { _user_name = value; }
		}
		private readonly List<pb.mini_hero_icon> _icon_list = new List<pb.mini_hero_icon>();
		/// <summary>
		/// Field 9 is length-delimited, with key byte 0x4A for every icon.
		/// </summary>
		[ProtoMember(9, Name=@"icon_list", DataFormat = DataFormat.Default)]
		public List<pb.mini_hero_icon> icon_list
		{
			get { return _icon_list; }
		}
	
		private int _level = default(int);
		/// <summary>
		/// Optional like head_id: a level of 0 is omitted and reads back as 0.
		/// </summary>
		[ProtoMember(10, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _match_times_left;
		/// <summary>
		/// Required, so it is written even when no matches are left.
		/// </summary>
		[ProtoMember(11, IsRequired = true, Name=@"match_times_left", DataFormat = DataFormat.TwosComplement)]
		public int match_times_left
		{
			get { return _match_times_left; }
			set { _match_times_left = value; }
		}
		private int _vip_buys;
		/// <summary>
		/// The key for field 12 is (12 &lt;&lt; 3) | 0 = 96, still a single byte, 0x60.
		/// </summary>
		[ProtoMember(12, IsRequired = true, Name=@"vip_buys", DataFormat = DataFormat.TwosComplement)]
		public int vip_buys
		{
			get { return _vip_buys; }
			set { _vip_buys = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// user_brief is the element type of rank_list in sc_16301. All four of its fields are
	/// required.
	/// </summary>
	[Serializable, ProtoContract(Name=@"user_brief")]
	public class user_brief : IExtensible
	{
		private long _user_id;
		[ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _head_id;
		[ProtoMember(3, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		/// <summary>
		/// Has no initializer, unlike sc_16300.user_name, so a fresh instance holds null here
		/// rather than "".
		/// </summary>
		private string _user_name;
		[ProtoMember(4, IsRequired = true, Name=@"user_name", DataFormat = DataFormat.Default)]
		public string user_name
		{
			get { return _user_name; }
			set { _user_name = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"cs_16301")]
	public class cs_16301 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16301 holds only a list of user_brief entries. An empty list gives an empty message.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16301")]
	public class sc_16301 : IExtensible
	{
		private readonly List<pb.user_brief> _rank_list = new List<pb.user_brief>();
		[ProtoMember(1, Name=@"rank_list", DataFormat = DataFormat.Default)]
		public List<pb.user_brief> rank_list
		{
			get { return _rank_list; }
		}
		
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// cs_16302 carries one required long at field 1. sc_16302 also places user_id at field 1.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_16302")]
	public class cs_16302 : IExtensible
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
	
	/// <summary>
	/// sc_16302 puts icon_list at field 3, between required scalars. Field numbers do not need to
	/// follow required or optional order, and only the numbers fix the wire layout.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16302")]
	public class sc_16302 : IExtensible
	{
		private long _user_id;
		[ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private string _user_name;
		[ProtoMember(2, IsRequired = true, Name=@"user_name", DataFormat = DataFormat.Default)]
		public string user_name
		{
			get { return _user_name; }
			set { _user_name = value; }
		}
		private readonly List<pb.mini_hero_icon> _icon_list = new List<pb.mini_hero_icon>();
		[ProtoMember(3, Name=@"icon_list", DataFormat = DataFormat.Default)]
		public List<pb.mini_hero_icon> icon_list
		{
			get { return _icon_list; }
		}
	
		private int _stage;
		[ProtoMember(4, IsRequired = true, Name=@"stage", DataFormat = DataFormat.TwosComplement)]
		public int stage
		{
			get { return _stage; }
			set { _stage = value; }
		}
		private int _point;
		[ProtoMember(5, IsRequired = true, Name=@"point", DataFormat = DataFormat.TwosComplement)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		private int _head_id;
		[ProtoMember(6, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private int _level;
		[ProtoMember(7, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Required int, so it is always written, including when it is 0.
		/// </summary>
		private int _total_estimate;
		[ProtoMember(8, IsRequired = true, Name=@"total_estimate", DataFormat = DataFormat.TwosComplement)]
		public int total_estimate
		{
			get { return _total_estimate; }
			set { _total_estimate = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"cs_16303")]
	public class cs_16303 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16303 has a required ret at field 1. head_id, user_name and level are optional and
	/// skipped when they equal their defaults, while two lists and two more required ints are
	/// written as usual.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16303")]
	public class sc_16303 : IExtensible
	{
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Omitted when 0, and an absent field reads back as 0 because the initializer matches the
		/// DefaultValue.
		/// </summary>
		private int _head_id = default(int);
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired = false, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private string _user_name = string.Empty;
		[DefaultValue("")]
		[ProtoMember(3, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
		public string user_name
		{
			get { return _user_name; }
			set { _user_name = value; }
		}
		private readonly List<pb.mini_hero_icon> _icon_list = new List<pb.mini_hero_icon>();
		[ProtoMember(4, Name=@"icon_list", DataFormat = DataFormat.Default)]
		public List<pb.mini_hero_icon> icon_list
		{
			get { return _icon_list; }
		}
	
		/// <summary>
		/// Each string in the list is a separate field-5 entry with key byte 0x2A, holding its
		/// UTF-8 length and bytes. The list is appended to on deserialize.
		/// </summary>
		private readonly List<string> _name_list = new List<string>();
		[ProtoMember(5, Name=@"name_list", DataFormat = DataFormat.Default)]
		public List<string> name_list
		{
			get { return _name_list; }
		}
	
		private int _free_fresh_time;
		[ProtoMember(6, IsRequired = true, Name=@"free_fresh_time", DataFormat = DataFormat.TwosComplement)]
		public int free_fresh_time
		{
			get { return _free_fresh_time; }
			set { _free_fresh_time = value; }
		}
		private int _match_times_left;
		[ProtoMember(7, IsRequired = true, Name=@"match_times_left", DataFormat = DataFormat.TwosComplement)]
		public int match_times_left
		{
			get { return _match_times_left; }
			set { _match_times_left = value; }
		}
		/// <summary>
		/// Field 8 is optional with default 0, declared the same way as level in sc_16300 but under
		/// a different field number.
		/// </summary>
		private int _level = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// cs_16304 carries only a list of long ids at field 1. Each id is written as a separate varint
	/// entry with key byte 0x08.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_16304")]
	public class cs_16304 : IExtensible
	{
		private readonly List<long> _hero_id = new List<long>();
		[ProtoMember(1, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public List<long> hero_id
		{
			get { return _hero_id; }
		}
	
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16304 pairs a required ret at field 1 with a list of battle_element messages at field 2.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16304")]
	public class sc_16304 : IExtensible
	{
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private readonly List<pb.battle_element> _hero_list = new List<pb.battle_element>();
		[ProtoMember(2, Name=@"hero_list", DataFormat = DataFormat.Default)]
		public List<pb.battle_element> hero_list
		{
			get { return _hero_list; }
		}
	
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"cs_16305")]
	public class cs_16305 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16305 holds three required ints at fields 1 to 3. All three are written even when they
	/// are 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16305")]
	public class sc_16305 : IExtensible
	{
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private int _atk_times_all;
		[ProtoMember(2, IsRequired = true, Name=@"atk_times_all", DataFormat = DataFormat.TwosComplement)]
		public int atk_times_all
		{
			get { return _atk_times_all; }
			set { _atk_times_all = value; }
		}
		private int _vip_buys;
		[ProtoMember(3, IsRequired = true, Name=@"vip_buys", DataFormat = DataFormat.TwosComplement)]
		public int vip_buys
		{
			get { return _vip_buys; }
			set { _vip_buys = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// cs_16306 has the same layout as cs_16304. Protobuf bytes carry no type name, so identical
	/// payloads from the two classes cannot be told apart, and the reader must know which class to
	/// deserialize into.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_16306")]
	public class cs_16306 : IExtensible
	{
		private readonly List<long> _hero_id = new List<long>();
		[ProtoMember(1, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public List<long> hero_id
		{
			get { return _hero_id; }
		}
	
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// sc_16306 has a required ret at field 1 and a list of long ids at field 2. Each id uses key
	/// byte 0x10 and is appended on deserialize.
	/// </summary>
	[Serializable, ProtoContract(Name=@"sc_16306")]
	public class sc_16306 : IExtensible
	{
		private int _ret;
		[ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private readonly List<long> _hero_id = new List<long>();
		[ProtoMember(2, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public List<long> hero_id
		{
			get { return _hero_id; }
		}
	
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// cs_16307 has no members and serializes to an empty payload apart from any retained unknown
	/// fields.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_16307")]
	public class cs_16307 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
