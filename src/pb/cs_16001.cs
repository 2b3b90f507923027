/*
 * Declares the largest group of protobuf-net contracts here, numbered 16001 through 16408. Most
 * form cs_/sc_ pairs; cs_16101, sc_16105, sc_16106 and sc_16407 have no partner. sc_16001,
 * sc_16002 and sc_16003 share one layout field for field, so their bytes are interchangeable.
 * Beyond required varints and repeated nested messages, this file adds optional single nested
 * messages that default to null, repeated scalar ids and a bool. Every class keeps an extension
 * slot, so undeclared fields survive a read and a rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	[Serializable, ProtoContract(Name=@"cs_16001")]
	public class cs_16001 : IExtensible
	{
		/// <summary>
		/// Holds fields read from a payload whose tags no member here declares. They are written
		/// back out with this instance when it is serialized again.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Passes the ref field to Extensible, which fills it on first use only when
        /// createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16001")]
	public class sc_16001 : IExtensible
	{
		/// <summary>
		/// award_time is a 64-bit varint at tag 1 and is written even at 0. Values past the int
		/// range keep every bit because the field is a long.
		/// </summary>
		private long _award_time;
		[ProtoMember(1, IsRequired = true, Name=@"award_time", DataFormat = DataFormat.TwosComplement)]
		public long award_time
		{
			get { return _award_time; }
			set { _award_time = value; }
		}
		/// <summary>
		/// item_list at tag 2 sits between two required scalars. The wire carries award_time first,
		/// then one item_get record per entry, then state.
		/// </summary>
		private readonly List<pb.item_get> _item_list = new List<pb.item_get>();
		[ProtoMember(2, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.item_get> item_list
		{
			get { return _item_list; }
		}
		/// <summary>
		/// Required int state at tag 3 with key byte 0x18. For example, state 2 encodes as 0x18
		/// 0x02.
		/// </summary>
		private int _state;
		[ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16002")]
	public class cs_16002 : IExtensible
	{
		/// <summary>
		/// Single required int at tag 1. A hermetist_id of 7 produces the two-byte body 0x08 0x07.
		/// </summary>
		private int _hermetist_id;
		[ProtoMember(1, IsRequired = true, Name=@"hermetist_id", DataFormat = DataFormat.TwosComplement)]
		public int hermetist_id
		{
			get { return _hermetist_id; }
			set { _hermetist_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16002")]
	public class sc_16002 : IExtensible
	{
		/// <summary>
		/// Same tags, types and formats as sc_16001, so a payload written from one of these classes
		/// reads into the other without loss.
		/// </summary>
		private long _award_time;
		[ProtoMember(1, IsRequired = true, Name=@"award_time", DataFormat = DataFormat.TwosComplement)]
		public long award_time
		{
			get { return _award_time; }
			set { _award_time = value; }
		}
		private readonly List<pb.item_get> _item_list = new List<pb.item_get>();
		[ProtoMember(2, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.item_get> item_list
		{
			get { return _item_list; }
		}
		private int _state;
		[ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16003")]
	public class cs_16003 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16003")]
	public class sc_16003 : IExtensible
	{
		/// <summary>
		/// Third copy of the award_time, item_list and state layout. Editing one of the three
		/// classes does not change the others, so their shapes only stay aligned if all three are
		/// edited together.
		/// </summary>
		private long _award_time;
		[ProtoMember(1, IsRequired = true, Name=@"award_time", DataFormat = DataFormat.TwosComplement)]
		public long award_time
		{
			get { return _award_time; }
			set { _award_time = value; }
		}
		private readonly List<pb.item_get> _item_list = new List<pb.item_get>();
		[ProtoMember(2, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.item_get> item_list
		{
			get { return _item_list; }
		}
		private int _state;
		[ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16100")]
	public class cs_16100 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16100")]
	public class sc_16100 : IExtensible
	{
		/// <summary>
		/// fresh_times and islandno are required varints at tags 1 and 2. The island list at tag 3
		/// therefore always follows at least four bytes of scalars.
		/// </summary>
		private int _fresh_times;
		[ProtoMember(1, IsRequired = true, Name=@"fresh_times", DataFormat = DataFormat.TwosComplement)]
		public int fresh_times
		{
			get { return _fresh_times; }
			set { _fresh_times = value; }
		}
		private int _islandno;
		[ProtoMember(2, IsRequired = true, Name=@"islandno", DataFormat = DataFormat.TwosComplement)]
		public int islandno
		{
			get { return _islandno; }
			set { _islandno = value; }
		}
		/// <summary>
		/// islands is filled in place on read. A list of three island_info entries produces three
		/// separate tag-3 records, each keyed 0x1A and length-prefixed.
		/// </summary>
		private readonly List<pb.island_info> _islands = new List<pb.island_info>();
		[ProtoMember(3, Name=@"islands", DataFormat = DataFormat.Default)]
		public List<pb.island_info> islands
		{
			get { return _islands; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16101")]
	public class cs_16101 : IExtensible
	{
		/// <summary>
		/// No fields, so like the other empty classes here it serializes to zero bytes unless
		/// extension data is attached.
		/// </summary>
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16102")]
	public class cs_16102 : IExtensible
	{
		/// <summary>
		/// islandno is at tag 1 here. The same name appears in sc_16102 at tag 3, so the two
		/// messages place it differently on the wire.
		/// </summary>
		private int _islandno;
		[ProtoMember(1, IsRequired = true, Name=@"islandno", DataFormat = DataFormat.TwosComplement)]
		public int islandno
		{
			get { return _islandno; }
			set { _islandno = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16102")]
	public class sc_16102 : IExtensible
	{
		/// <summary>
		/// Two lists of battle_element share one element contract but sit at tags 1 and 5. On read,
		/// each tag feeds only its own list, so entries never cross between elements and
		/// show_elements.
		/// </summary>
		private readonly List<pb.battle_element> _elements = new List<pb.battle_element>();
		[ProtoMember(1, Name=@"elements", DataFormat = DataFormat.Default)]
		public List<pb.battle_element> elements
		{
			get { return _elements; }
		}
		/// <summary>
		/// goldcoin is 64-bit, and the varint uses one byte per seven bits. For example, 1000000
		/// takes three bytes after the 0x10 key.
		/// </summary>
		private long _goldcoin;
		[ProtoMember(2, IsRequired = true, Name=@"goldcoin", DataFormat = DataFormat.TwosComplement)]
		public long goldcoin
		{
			get { return _goldcoin; }
			set { _goldcoin = value; }
		}
		private int _islandno;
		[ProtoMember(3, IsRequired = true, Name=@"islandno", DataFormat = DataFormat.TwosComplement)]
		public int islandno
		{
			get { return _islandno; }
			set { _islandno = value; }
		}
		/// <summary>
		/// open is an int rather than a bool, so whatever number is set goes out unchanged at tag
		/// 4.
		/// </summary>
		private int _open;
		[ProtoMember(4, IsRequired = true, Name=@"open", DataFormat = DataFormat.TwosComplement)]
		public int open
		{
			get { return _open; }
			set { _open = value; }
		}
		private readonly List<pb.battle_element> _show_elements = new List<pb.battle_element>();
		[ProtoMember(5, Name=@"show_elements", DataFormat = DataFormat.Default)]
		public List<pb.battle_element> show_elements
		{
			get { return _show_elements; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16103")]
	public class cs_16103 : IExtensible
	{
		private int _islandno;
		[ProtoMember(1, IsRequired = true, Name=@"islandno", DataFormat = DataFormat.TwosComplement)]
		public int islandno
		{
			get { return _islandno; }
			set { _islandno = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16103")]
	public class sc_16103 : IExtensible
	{
		/// <summary>
		/// itemget at tag 1 comes before the required state at tag 2. With no items, the body is
		/// just 0x10 followed by the varint for state.
		/// </summary>
		private readonly List<pb.item_get> _itemget = new List<pb.item_get>();
		[ProtoMember(1, Name=@"itemget", DataFormat = DataFormat.Default)]
		public List<pb.item_get> itemget
		{
			get { return _itemget; }
		}
		private int _state;
		[ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16104")]
	public class cs_16104 : IExtensible
	{
		/// <summary>
		/// Empty request. A serialized instance has no bytes of its own, only any retained
		/// extension data.
		/// </summary>
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16104")]
	public class sc_16104 : IExtensible
	{
		/// <summary>
		/// ret, required at tag 1, is the only declared field, so the body is always at least two
		/// bytes.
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

	[Serializable, ProtoContract(Name=@"sc_16105")]
	public class sc_16105 : IExtensible
	{
		/// <summary>
		/// A list of our_hero messages with no other members. An empty list yields a zero-byte
		/// message, which reads back as an empty, non-null list.
		/// </summary>
		private readonly List<pb.our_hero> _hero_list = new List<pb.our_hero>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.Default)]
		public List<pb.our_hero> hero_list
		{
			get { return _hero_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16106")]
	public class sc_16106 : IExtensible
	{
		/// <summary>
		/// A bool with DataFormat.Default is written as a varint 0 or 1 under key 0x08. Because it
		/// is required, false is still sent as 0x08 0x00.
		/// </summary>
		private bool _able;
		[ProtoMember(1, IsRequired = true, Name=@"able", DataFormat = DataFormat.Default)]
		public bool able
		{
			get { return _able; }
			set { _able = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16201")]
	public class cs_16201 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16201")]
	public class sc_16201 : IExtensible
	{
		/// <summary>
		/// next_refresh_time is a required int at tag 1, written even when it is 0.
		/// </summary>
		private int _next_refresh_time;
		[ProtoMember(1, IsRequired = true, Name=@"next_refresh_time", DataFormat = DataFormat.TwosComplement)]
		public int next_refresh_time
		{
			get { return _next_refresh_time; }
			set { _next_refresh_time = value; }
		}
		/// <summary>
		/// Optional nested message that starts as null. With DefaultValue(null), protobuf-net
		/// writes nothing at tag 2 while it is null, and a reader leaves it null when tag 2 is
		/// absent, so check for null before reading its members.
		/// </summary>
		private pb.warlord_info _owner_car = null;
		[ProtoMember(2, IsRequired = false, Name=@"owner_car", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.warlord_info owner_car
		{
			get { return _owner_car; }
			// Assigning null clears the nested message, so the next write omits tag 2 entirely.
			set { _owner_car = value; }
		}
		/// <summary>
		/// rob_cnt and transport_cnt at tags 3 and 4 are required. An absent owner_car does not
		/// shift their tags or keys.
		/// </summary>
		private int _rob_cnt;
		[ProtoMember(3, IsRequired = true, Name=@"rob_cnt", DataFormat = DataFormat.TwosComplement)]
		public int rob_cnt
		{
			get { return _rob_cnt; }
			set { _rob_cnt = value; }
		}
		private int _transport_cnt;
		[ProtoMember(4, IsRequired = true, Name=@"transport_cnt", DataFormat = DataFormat.TwosComplement)]
		public int transport_cnt
		{
			get { return _transport_cnt; }
			set { _transport_cnt = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16202")]
	public class cs_16202 : IExtensible
	{
		/// <summary>
		/// Repeated ints without IsPacked, so each id goes out as its own 0x08 key plus varint: ids
		/// 5 and 9 give 08 05 08 09. These ids are int, whereas cs_16406 carries its hero ids as
		/// long.
		/// </summary>
		private readonly List<int> _hero_list = new List<int>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> hero_list
		{
			get { return _hero_list; }
		}
		/// <summary>
		/// type is a required int at tag 2 with key byte 0x10. It is written after every hero_list
		/// record.
		/// </summary>
		private int _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16202")]
	public class sc_16202 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_16203")]
	public class cs_16203 : IExtensible
	{
		/// <summary>
		/// 64-bit user_id at tag 1. A user_id field also appears in sc_16203 at tag 5 and in
		/// cs_16204 at tag 1.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"sc_16203")]
	public class sc_16203 : IExtensible
	{
		/// <summary>
		/// Five required scalars at tags 1 to 5. When all are zero the body is ten bytes, two per
		/// field.
		/// </summary>
		private int _copper;
		[ProtoMember(1, IsRequired = true, Name=@"copper", DataFormat = DataFormat.TwosComplement)]
		public int copper
		{
			get { return _copper; }
			set { _copper = value; }
		}
		private int _return;
		[ProtoMember(2, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private int _rob_cnt;
		[ProtoMember(3, IsRequired = true, Name=@"rob_cnt", DataFormat = DataFormat.TwosComplement)]
		public int rob_cnt
		{
			get { return _rob_cnt; }
			set { _rob_cnt = value; }
		}
		private int _team_cap;
		[ProtoMember(4, IsRequired = true, Name=@"team_cap", DataFormat = DataFormat.TwosComplement)]
		public int team_cap
		{
			get { return _team_cap; }
			set { _team_cap = value; }
		}
		/// <summary>
		/// The only long among the five fields. A value above the int range encodes in more than
		/// five varint bytes.
		/// </summary>
		private long _user_id;
		[ProtoMember(5, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16204")]
	public class cs_16204 : IExtensible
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

	[Serializable, ProtoContract(Name=@"sc_16204")]
	public class sc_16204 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_16205")]
	public class cs_16205 : IExtensible
	{
		/// <summary>
		/// type is a required int at tag 1 and the only declared field.
		/// </summary>
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16205")]
	public class sc_16205 : IExtensible
	{
		/// <summary>
		/// next_refresh_time sits at tag 1 and the return code at tag 2, both required, so both
		/// appear in every serialized instance.
		/// </summary>
		private int _next_refresh_time;
		[ProtoMember(1, IsRequired = true, Name=@"next_refresh_time", DataFormat = DataFormat.TwosComplement)]
		public int next_refresh_time
		{
			get { return _next_refresh_time; }
			set { _next_refresh_time = value; }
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

	[Serializable, ProtoContract(Name=@"cs_16401")]
	public class cs_16401 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16401")]
	public class sc_16401 : IExtensible
	{
		/// <summary>
		/// left_time and npc_id are required ints at tags 1 and 2. For example, left_time 30 with
		/// npc_id 0 encodes as 08 1E 10 00.
		/// </summary>
		private int _left_time;
		[ProtoMember(1, IsRequired = true, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
		public int left_time
		{
			get { return _left_time; }
			set { _left_time = value; }
		}
		private int _npc_id;
		[ProtoMember(2, IsRequired = true, Name=@"npc_id", DataFormat = DataFormat.TwosComplement)]
		public int npc_id
		{
			get { return _npc_id; }
			set { _npc_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16402")]
	public class cs_16402 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16402")]
	public class sc_16402 : IExtensible
	{
		/// <summary>
		/// Optional guard_info that is null by default and omitted from output while null.
		/// left_time and ret are still sent, so a reply can carry its result with no info present.
		/// </summary>
		private pb.guard_info _info = null;
		[ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.guard_info info
		{
			get { return _info; }
			set { _info = value; }
		}
		private int _left_time;
		[ProtoMember(2, IsRequired = true, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
		public int left_time
		{
			get { return _left_time; }
			set { _left_time = value; }
		}
		private int _ret;
		[ProtoMember(3, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16403")]
	public class cs_16403 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16403")]
	public class sc_16403 : IExtensible
	{
		/// <summary>
		/// battle_type is the sole field, a required int at tag 1.
		/// </summary>
		private int _battle_type;
		[ProtoMember(1, IsRequired = true, Name=@"battle_type", DataFormat = DataFormat.TwosComplement)]
		public int battle_type
		{
			get { return _battle_type; }
			set { _battle_type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16404")]
	public class cs_16404 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16404")]
	public class sc_16404 : IExtensible
	{
		/// <summary>
		/// Follows the same null-by-default optional pattern as sc_16402.info. Readers see null
		/// unless tag 1 is present in the bytes.
		/// </summary>
		private pb.bless_buff_info _buff_info = null;
		[ProtoMember(1, IsRequired = false, Name=@"buff_info", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.bless_buff_info buff_info
		{
			get { return _buff_info; }
			set { _buff_info = value; }
		}
		private int _ret;
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16405")]
	public class cs_16405 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16405")]
	public class sc_16405 : IExtensible
	{
		/// <summary>
		/// Only a required ret at tag 1, so the body is always at least two bytes.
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

	[Serializable, ProtoContract(Name=@"cs_16406")]
	public class cs_16406 : IExtensible
	{
		/// <summary>
		/// A list of longs despite the singular name. Each id is a separate unpacked tag-1 varint
		/// record, and an empty list makes the request zero bytes.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"sc_16406")]
	public class sc_16406 : IExtensible
	{
		/// <summary>
		/// battle_field at tag 1, a battle_element list at tag 2 and ret at tag 3. guard_heros is
		/// filled in place and is empty, not null, when no entries arrive.
		/// </summary>
		private int _battle_field;
		[ProtoMember(1, IsRequired = true, Name=@"battle_field", DataFormat = DataFormat.TwosComplement)]
		public int battle_field
		{
			get { return _battle_field; }
			set { _battle_field = value; }
		}
		private readonly List<pb.battle_element> _guard_heros = new List<pb.battle_element>();
		[ProtoMember(2, Name=@"guard_heros", DataFormat = DataFormat.Default)]
		public List<pb.battle_element> guard_heros
		{
			get { return _guard_heros; }
		}
		private int _ret;
		[ProtoMember(3, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16407")]
	public class sc_16407 : IExtensible
	{
		/// <summary>
		/// head_id and level use tags 1 and 3 around the heros list at tag 2, so the list's records
		/// appear between those two varints on the wire.
		/// </summary>
		private int _head_id;
		[ProtoMember(1, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		/// <summary>
		/// Each hero_appear_info entry becomes its own length-prefixed record with key 0x12. Read
		/// order matches write order.
		/// </summary>
		private readonly List<pb.hero_appear_info> _heros = new List<pb.hero_appear_info>();
		[ProtoMember(2, Name=@"heros", DataFormat = DataFormat.Default)]
		public List<pb.hero_appear_info> heros
		{
			get { return _heros; }
		}
		private int _level;
		[ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_16408")]
	public class cs_16408 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_16408")]
	public class sc_16408 : IExtensible
	{
		/// <summary>
		/// rank_list is the only member. Reading keeps entries in the order they were written, so
		/// any ordering comes from the sender's sequence.
		/// </summary>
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
}
