/*
 * Protocol buffer enums and messages for the pb namespace, declared with protobuf-net attributes.
 * Each ProtoMember number is the field's wire tag, and within every message the tags follow the
 * alphabetical order of field names; changing a number or DataFormat breaks data written under the
 * old layout. Scalars marked IsRequired are written even when 0 or false, while optional strings
 * and messages are left out while they equal their DefaultValue. Repeated fields are get-only
 * lists created with the object and filled by adding. Each message keeps fields it does not
 * recognise in an extension store, so those fields survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// Kind of action in battle_info; the wire carries 1 or 2, not the names, and no member is 0.
	/// </summary>
	[ProtoContract(Name=@"battle_type")]
	public enum battle_type
	{
		/// <summary>
		/// ProtoEnum Name only sets the schema label; renaming it does not change the encoded 1.
		/// </summary>
		[ProtoEnum(Name=@"SKILL")]
		SKILL = 1,
		[ProtoEnum(Name=@"BUFF")]
		BUFF = 2
	}

	/// <summary>
	/// Battle result codes from 1 to 9. WIN is 1 and LOSE is 2, while
	/// InstanceModule.Helper.BattleResult has LOSE 0 and WIN 1, so moving between the two needs an
	/// explicit mapping rather than a cast.
	/// </summary>
	[ProtoContract(Name=@"ResultType")]
	public enum ResultType
	{
		[ProtoEnum(Name=@"WIN")]
		WIN = 1,
		[ProtoEnum(Name=@"LOSE")]
		LOSE = 2,
		[ProtoEnum(Name=@"TIME_OVER")]
		TIME_OVER = 3,
		[ProtoEnum(Name=@"OBJECT_NOT_FOUND")]
		OBJECT_NOT_FOUND = 4,
		[ProtoEnum(Name=@"SKILL_NOT_FOUND")]
		SKILL_NOT_FOUND = 5,
		[ProtoEnum(Name=@"SKILL_TARGET_ERROR")]
		SKILL_TARGET_ERROR = 6,
		[ProtoEnum(Name=@"SKILL_ERROR")]
		SKILL_ERROR = 7,
		[ProtoEnum(Name=@"SKILL_DATA_OVERLOAD_ERROR")]
		SKILL_DATA_OVERLOAD_ERROR = 8,
		[ProtoEnum(Name=@"SKILL_CD_ERROR")]
		SKILL_CD_ERROR = 9
	}

	/// <summary>
	/// Plain int constants with no ProtoContract, so they compare directly with int fields such as
	/// effect_info.effect_type; the values are sparse rather than a running sequence.
	/// </summary>
	public static class skill_effect_type
	{
		public const int BUFF = 3;
		public const int SUMMON = 5;
		public const int FURY = 8;
		public const int HIT_DRAINS = 12;
	}

	/// <summary>
	/// Battle record made of two repeated messages: battle_info entries under tag 1 and object_info
	/// entries under tag 2. instance_battle carries the same two lists under tags 1 and 3, with an
	/// int at tag 2, so the two messages are not interchangeable on the wire.
	/// </summary>
	[Serializable, ProtoContract(Name=@"battle_data")]
	public class battle_data : IExtensible
	{
		/// <summary>
		/// Because the field is readonly and the property get-only, the list exists from
		/// construction and is never null. It is filled by adding, so reading into an existing
		/// instance appends to what the list already holds.
		/// </summary>
		private readonly List<pb.battle_info> _battle_info_list = new List<pb.battle_info>();
		/// <summary>
		/// DataFormat.Default for a nested message writes each element as its own length-prefixed
		/// entry under the same tag.
		/// </summary>
		[ProtoMember(1, Name=@"battle_info_list", DataFormat = DataFormat.Default)]
		public List<pb.battle_info> battle_info_list
		{
			get { return _battle_info_list; }
		}
		private readonly List<pb.object_info> _info_list = new List<pb.object_info>();
		[ProtoMember(2, Name=@"info_list", DataFormat = DataFormat.Default)]
		public List<pb.object_info> info_list
		{
			get { return _info_list; }
		}
		/// <summary>
		/// Receives fields with unrecognised tags during reading, so that writing the object back
		/// includes them again.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Explicit implementation, reachable only through an IExtensible reference. With
        /// createIfMissing true the store is created on first request; otherwise it may come back
        /// null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A hero's battle snapshot: an optional attribute message, a dead marker, hero id, level,
	/// template id, quality, star, and skills as skill_infos entries.
	/// </summary>
	[Serializable, ProtoContract(Name=@"battle_element")]
	public class battle_element : IExtensible
	{
		/// <summary>
		/// IsRequired false with DefaultValue(null) means a null attr is skipped on write and stays
		/// null when absent on read.
		/// </summary>
		private pb.battle_attribute _attr = null;
		[ProtoMember(1, IsRequired = false, Name=@"attr", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.battle_attribute attr
		{
			get { return _attr; }
			set { _attr = value; }
		}
		/// <summary>
		/// dead is an int rather than a bool, and as a required field even 0 is written.
		/// </summary>
		private int _dead;
		[ProtoMember(2, IsRequired = true, Name=@"dead", DataFormat = DataFormat.TwosComplement)]
		public int dead
		{
			get { return _dead; }
			set { _dead = value; }
		}
		/// <summary>
		/// hero_id is a long here and in hero_info and our_hero, but an int in boxitem_get.
		/// </summary>
		private long _hero_id;
		/// <summary>
		/// TwosComplement is a plain varint: small non-negative numbers take one or two bytes, and
		/// any negative number takes ten.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private int _hero_lv;
		[ProtoMember(4, IsRequired = true, Name=@"hero_lv", DataFormat = DataFormat.TwosComplement)]
		public int hero_lv
		{
			get { return _hero_lv; }
			set { _hero_lv = value; }
		}
		private int _hero_tmplID;
		[ProtoMember(5, IsRequired = true, Name=@"hero_tmplID", DataFormat = DataFormat.TwosComplement)]
		public int hero_tmplID
		{
			get { return _hero_tmplID; }
			set { _hero_tmplID = value; }
		}
		private int _quality_lv;
		[ProtoMember(6, IsRequired = true, Name=@"quality_lv", DataFormat = DataFormat.TwosComplement)]
		public int quality_lv
		{
			get { return _quality_lv; }
			set { _quality_lv = value; }
		}
		/// <summary>
		/// Skills here are skill_infos entries with lv and skill_id, a different message from the
		/// skill_info that hero_info uses.
		/// </summary>
		private readonly List<pb.skill_infos> _skill_list = new List<pb.skill_infos>();
		[ProtoMember(7, Name=@"skill_list", DataFormat = DataFormat.Default)]
		public List<pb.skill_infos> skill_list
		{
			get { return _skill_list; }
		}
		private int _star_lv;
		[ProtoMember(8, IsRequired = true, Name=@"star_lv", DataFormat = DataFormat.TwosComplement)]
		public int star_lv
		{
			get { return _star_lv; }
			set { _star_lv = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One entry of a battle's action list: an object id, an action id qualified by action_type,
	/// pag_sequence, a timestamp, and per-object results in target_list.
	/// </summary>
	[Serializable, ProtoContract(Name=@"battle_info")]
	public class battle_info : IExtensible
	{
		/// <summary>
		/// action_id and action_type are both required, so even a zero action id is encoded.
		/// </summary>
		private int _action_id;
		[ProtoMember(1, IsRequired = true, Name=@"action_id", DataFormat = DataFormat.TwosComplement)]
		public int action_id
		{
			get { return _action_id; }
			set { _action_id = value; }
		}
		/// <summary>
		/// No battle_type member is 0, so a fresh battle_info holds an action_type value with no
		/// name until it is assigned.
		/// </summary>
		private battle_type _action_type;
		[ProtoMember(2, IsRequired = true, Name=@"action_type", DataFormat = DataFormat.TwosComplement)]
		public battle_type action_type
		{
			get { return _action_type; }
			set { _action_type = value; }
		}
		/// <summary>
		/// object_id is a long, matching object_info.object_id and target_effect.object_id.
		/// </summary>
		private long _object_id;
		[ProtoMember(3, IsRequired = true, Name=@"object_id", DataFormat = DataFormat.TwosComplement)]
		public long object_id
		{
			get { return _object_id; }
			set { _object_id = value; }
		}
		private int _pag_sequence;
		[ProtoMember(4, IsRequired = true, Name=@"pag_sequence", DataFormat = DataFormat.TwosComplement)]
		public int pag_sequence
		{
			get { return _pag_sequence; }
			set { _pag_sequence = value; }
		}
		/// <summary>
		/// Each target_effect pairs an object_id with its own effect_info list.
		/// </summary>
		private readonly List<pb.target_effect> _target_list = new List<pb.target_effect>();
		[ProtoMember(5, Name=@"target_list", DataFormat = DataFormat.Default)]
		public List<pb.target_effect> target_list
		{
			get { return _target_list; }
		}
		/// <summary>
		/// timestamp is a 32-bit int, while mail.create_time and guard_info.last_challenge are
		/// longs.
		/// </summary>
		private int _timestamp;
		[ProtoMember(6, IsRequired = true, Name=@"timestamp", DataFormat = DataFormat.TwosComplement)]
		public int timestamp
		{
			get { return _timestamp; }
			set { _timestamp = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A buff id with its overlyings count; both are required, so a fresh instance writes two
	/// zeros.
	/// </summary>
	[Serializable, ProtoContract(Name=@"bless_buff_info")]
	public class bless_buff_info : IExtensible
	{
		private int _buff_id;
		[ProtoMember(1, IsRequired = true, Name=@"buff_id", DataFormat = DataFormat.TwosComplement)]
		public int buff_id
		{
			get { return _buff_id; }
			set { _buff_id = value; }
		}
		private int _overlyings;
		[ProtoMember(2, IsRequired = true, Name=@"overlyings", DataFormat = DataFormat.TwosComplement)]
		public int overlyings
		{
			get { return _overlyings; }
			set { _overlyings = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four required numbers. Here hero_id is an int and template_id a long, while drop_info keeps
	/// template_id as an int, so copying values between these messages needs a widening or a
	/// narrowing conversion.
	/// </summary>
	[Serializable, ProtoContract(Name=@"boxitem_get")]
	public class boxitem_get : IExtensible
	{
		private int _amount;
		[ProtoMember(1, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		private int _hero_id;
		[ProtoMember(2, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public int hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private int _num;
		[ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private long _template_id;
		[ProtoMember(4, IsRequired = true, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public long template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Entry of guard_info.challenge_users holding a head_id and a level, both always written.
	/// </summary>
	[Serializable, ProtoContract(Name=@"challenge_guard_user_info")]
	public class challenge_guard_user_info : IExtensible
	{
		private int _head_id;
		[ProtoMember(1, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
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
	/// Declares no fields, so anything received for it is kept only in the extension store.
	/// warlord_info.defend_info is a list of battle_element, not of this message.
	/// </summary>
	[Serializable, ProtoContract(Name=@"defend_info")]
	public class defend_info : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A single repeated field of drop_info. An empty list writes no bytes, so an empty drop and a
	/// drop with no data read back alike.
	/// </summary>
	[Serializable, ProtoContract(Name=@"drop")]
	public class drop : IExtensible
	{
		private readonly List<pb.drop_info> _item_get = new List<pb.drop_info>();
		[ProtoMember(1, Name=@"item_get", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> item_get
		{
			get { return _item_get; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One drop entry: a count and an int template id, both always written.
	/// </summary>
	[Serializable, ProtoContract(Name=@"drop_info")]
	public class drop_info : IExtensible
	{
		private int _num;
		[ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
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

	/// <summary>
	/// Three required ints; a fresh effect_info still writes effect_extra, effect_type and
	/// effect_value, each as 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"effect_info")]
	public class effect_info : IExtensible
	{
		private int _effect_extra;
		[ProtoMember(1, IsRequired = true, Name=@"effect_extra", DataFormat = DataFormat.TwosComplement)]
		public int effect_extra
		{
			get { return _effect_extra; }
			set { _effect_extra = value; }
		}
		private int _effect_type;
		[ProtoMember(2, IsRequired = true, Name=@"effect_type", DataFormat = DataFormat.TwosComplement)]
		public int effect_type
		{
			get { return _effect_type; }
			set { _effect_type = value; }
		}
		private int _effect_value;
		[ProtoMember(3, IsRequired = true, Name=@"effect_value", DataFormat = DataFormat.TwosComplement)]
		public int effect_value
		{
			get { return _effect_value; }
			set { _effect_value = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A quantity paired with a long item_id, both always written.
	/// </summary>
	[Serializable, ProtoContract(Name=@"enchant_item")]
	public class enchant_item : IExtensible
	{
		private int _amount;
		[ProtoMember(1, IsRequired = true, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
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

	/// <summary>
	/// can_sale is a required bool, so false is sent explicitly instead of being left out; it
	/// travels as a varint of 0 or 1.
	/// </summary>
	[Serializable, ProtoContract(Name=@"goods_info")]
	public class goods_info : IExtensible
	{
		private bool _can_sale;
		[ProtoMember(1, IsRequired = true, Name=@"can_sale", DataFormat = DataFormat.Default)]
		public bool can_sale
		{
			get { return _can_sale; }
			set { _can_sale = value; }
		}
		private int _goods_id;
		[ProtoMember(2, IsRequired = true, Name=@"goods_id", DataFormat = DataFormat.TwosComplement)]
		public int goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A list of challenge_guard_user_info plus three required scalars, of which last_challenge is
	/// the only long.
	/// </summary>
	[Serializable, ProtoContract(Name=@"guard_info")]
	public class guard_info : IExtensible
	{
		/// <summary>
		/// Like the other lists here, entries are added to this list; the property is never
		/// assigned.
		/// </summary>
		private readonly List<pb.challenge_guard_user_info> _challenge_users = new List<pb.challenge_guard_user_info>();
		[ProtoMember(1, Name=@"challenge_users", DataFormat = DataFormat.Default)]
		public List<pb.challenge_guard_user_info> challenge_users
		{
			get { return _challenge_users; }
		}
		private int _is_guard;
		[ProtoMember(2, IsRequired = true, Name=@"is_guard", DataFormat = DataFormat.TwosComplement)]
		public int is_guard
		{
			get { return _is_guard; }
			set { _is_guard = value; }
		}
		/// <summary>
		/// As a long, last_challenge holds values past the int range.
		/// </summary>
		private long _last_challenge;
		[ProtoMember(3, IsRequired = true, Name=@"last_challenge", DataFormat = DataFormat.TwosComplement)]
		public long last_challenge
		{
			get { return _last_challenge; }
			set { _last_challenge = value; }
		}
		private int _left_battle_times;
		[ProtoMember(4, IsRequired = true, Name=@"left_battle_times", DataFormat = DataFormat.TwosComplement)]
		public int left_battle_times
		{
			get { return _left_battle_times; }
			set { _left_battle_times = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Hero level, quality, star and template id only; hero_info adds exp, hero_id and a skill
	/// list.
	/// </summary>
	[Serializable, ProtoContract(Name=@"hero_appear_info")]
	public class hero_appear_info : IExtensible
	{
		private int _level;
		[ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _quality_lv;
		[ProtoMember(2, IsRequired = true, Name=@"quality_lv", DataFormat = DataFormat.TwosComplement)]
		public int quality_lv
		{
			get { return _quality_lv; }
			set { _quality_lv = value; }
		}
		private int _star_lv;
		[ProtoMember(3, IsRequired = true, Name=@"star_lv", DataFormat = DataFormat.TwosComplement)]
		public int star_lv
		{
			get { return _star_lv; }
			set { _star_lv = value; }
		}
		private int _template_id;
		[ProtoMember(4, IsRequired = true, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A hero's exp, long hero_id, level, quality, star and template id, plus skills as skill_info
	/// entries with skill_lv and skill_type.
	/// </summary>
	[Serializable, ProtoContract(Name=@"hero_info")]
	public class hero_info : IExtensible
	{
		private long _exp;
		[ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		public long exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private long _hero_id;
		[ProtoMember(2, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private int _level;
		[ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _quality_lv;
		[ProtoMember(4, IsRequired = true, Name=@"quality_lv", DataFormat = DataFormat.TwosComplement)]
		public int quality_lv
		{
			get { return _quality_lv; }
			set { _quality_lv = value; }
		}
		private readonly List<pb.skill_info> _skill_list = new List<pb.skill_info>();
		[ProtoMember(5, Name=@"skill_list", DataFormat = DataFormat.Default)]
		public List<pb.skill_info> skill_list
		{
			get { return _skill_list; }
		}
		private int _star_lv;
		[ProtoMember(6, IsRequired = true, Name=@"star_lv", DataFormat = DataFormat.TwosComplement)]
		public int star_lv
		{
			get { return _star_lv; }
			set { _star_lv = value; }
		}
		private int _template_id;
		[ProtoMember(7, IsRequired = true, Name=@"template_id", DataFormat = DataFormat.TwosComplement)]
		public int template_id
		{
			get { return _template_id; }
			set { _template_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The same action and object lists as battle_data plus a battle_field number, with
	/// battle_field at tag 2 and info_list at tag 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"instance_battle")]
	public class instance_battle : IExtensible
	{
		/// <summary>
		/// This battle_data property is a list of battle_info, not the battle_data message.
		/// </summary>
		private readonly List<pb.battle_info> _battle_data = new List<pb.battle_info>();
		[ProtoMember(1, Name=@"battle_data", DataFormat = DataFormat.Default)]
		public List<pb.battle_info> battle_data
		{
			get { return _battle_data; }
		}
		private int _battle_field;
		[ProtoMember(2, IsRequired = true, Name=@"battle_field", DataFormat = DataFormat.TwosComplement)]
		public int battle_field
		{
			get { return _battle_field; }
			set { _battle_field = value; }
		}
		private readonly List<pb.object_info> _info_list = new List<pb.object_info>();
		[ProtoMember(3, Name=@"info_list", DataFormat = DataFormat.Default)]
		public List<pb.object_info> info_list
		{
			get { return _info_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four required ints for one instance entry, each written even when 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"instance_info")]
	public class instance_info : IExtensible
	{
		private int _challenge_time;
		[ProtoMember(1, IsRequired = true, Name=@"challenge_time", DataFormat = DataFormat.TwosComplement)]
		public int challenge_time
		{
			get { return _challenge_time; }
			set { _challenge_time = value; }
		}
		private int _evaluate;
		[ProtoMember(2, IsRequired = true, Name=@"evaluate", DataFormat = DataFormat.TwosComplement)]
		public int evaluate
		{
			get { return _evaluate; }
			set { _evaluate = value; }
		}
		private int _instance_id;
		[ProtoMember(3, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		private int _reset_times;
		[ProtoMember(4, IsRequired = true, Name=@"reset_times", DataFormat = DataFormat.TwosComplement)]
		public int reset_times
		{
			get { return _reset_times; }
			set { _reset_times = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Island summary: head_id, an optional islandname, islandno and team_lv.
	/// </summary>
	[Serializable, ProtoContract(Name=@"island_info")]
	public class island_info : IExtensible
	{
		private int _head_id;
		[ProtoMember(1, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		/// <summary>
		/// Starts as an empty string, not null; with DefaultValue("") an empty name is omitted on
		/// write and reads back as empty.
		/// </summary>
		private string _islandname = string.Empty;
		[ProtoMember(2, IsRequired = false, Name=@"islandname", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string islandname
		{
			get { return _islandname; }
			set { _islandname = value; }
		}
		private int _islandno;
		[ProtoMember(3, IsRequired = true, Name=@"islandno", DataFormat = DataFormat.TwosComplement)]
		public int islandno
		{
			get { return _islandno; }
			set { _islandno = value; }
		}
		private int _team_lv;
		[ProtoMember(4, IsRequired = true, Name=@"team_lv", DataFormat = DataFormat.TwosComplement)]
		public int team_lv
		{
			get { return _team_lv; }
			set { _team_lv = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// content is a list of strings, create_time and deadtime are longs, from and message_title are
	/// optional strings, and items is a list of pb.item_get.
	/// </summary>
	[Serializable, ProtoContract(Name=@"mail")]
	public class mail : IExtensible
	{
		/// <summary>
		/// Repeated strings, each written as its own length-prefixed entry in list order.
		/// </summary>
		private readonly List<string> _content = new List<string>();
		[ProtoMember(1, Name=@"content", DataFormat = DataFormat.Default)]
		public List<string> content
		{
			get { return _content; }
		}
		private long _create_time;
		[ProtoMember(2, IsRequired = true, Name=@"create_time", DataFormat = DataFormat.TwosComplement)]
		public long create_time
		{
			get { return _create_time; }
			set { _create_time = value; }
		}
		private long _deadtime;
		[ProtoMember(3, IsRequired = true, Name=@"deadtime", DataFormat = DataFormat.TwosComplement)]
		public long deadtime
		{
			get { return _deadtime; }
			set { _deadtime = value; }
		}
		/// <summary>
		/// Omitted on write while empty, so an empty sender and an absent one read back alike.
		/// </summary>
		private string _from = string.Empty;
		[ProtoMember(4, IsRequired = false, Name=@"from", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string from
		{
			get { return _from; }
			set { _from = value; }
		}
		private readonly List<pb.item_get> _items = new List<pb.item_get>();
		[ProtoMember(5, Name=@"items", DataFormat = DataFormat.Default)]
		public List<pb.item_get> items
		{
			get { return _items; }
		}
		/// <summary>
		/// mail_id is an int and mail_uid a long; they are separate fields under tags 6 and 7.
		/// </summary>
		private int _mail_id;
		[ProtoMember(6, IsRequired = true, Name=@"mail_id", DataFormat = DataFormat.TwosComplement)]
		public int mail_id
		{
			get { return _mail_id; }
			set { _mail_id = value; }
		}
		private long _mail_uid;
		[ProtoMember(7, IsRequired = true, Name=@"mail_uid", DataFormat = DataFormat.TwosComplement)]
		public long mail_uid
		{
			get { return _mail_uid; }
			set { _mail_uid = value; }
		}
		private string _message_title = string.Empty;
		[ProtoMember(8, IsRequired = false, Name=@"message_title", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string message_title
		{
			get { return _message_title; }
			set { _message_title = value; }
		}
		/// <summary>
		/// read is an int that is written even when it is 0.
		/// </summary>
		private int _read;
		[ProtoMember(9, IsRequired = true, Name=@"read", DataFormat = DataFormat.TwosComplement)]
		public int read
		{
			get { return _read; }
			set { _read = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Notice counters left, light, total and type, each required and written even when 0 or false.
	/// </summary>
	[Serializable, ProtoContract(Name=@"notice_info")]
	public class notice_info : IExtensible
	{
		private int _left;
		[ProtoMember(1, IsRequired = true, Name=@"left", DataFormat = DataFormat.TwosComplement)]
		public int left
		{
			get { return _left; }
			set { _left = value; }
		}
		private bool _light;
		[ProtoMember(2, IsRequired = true, Name=@"light", DataFormat = DataFormat.Default)]
		public bool light
		{
			get { return _light; }
			set { _light = value; }
		}
		private int _total;
		[ProtoMember(3, IsRequired = true, Name=@"total", DataFormat = DataFormat.TwosComplement)]
		public int total
		{
			get { return _total; }
			set { _total = value; }
		}
		private int _type;
		[ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// An object's current fury and hp plus its long object_id, the same id type that battle_info
	/// and target_effect use.
	/// </summary>
	[Serializable, ProtoContract(Name=@"object_info")]
	public class object_info : IExtensible
	{
		private int _current_fury;
		[ProtoMember(1, IsRequired = true, Name=@"current_fury", DataFormat = DataFormat.TwosComplement)]
		public int current_fury
		{
			get { return _current_fury; }
			set { _current_fury = value; }
		}
		private int _current_hp;
		[ProtoMember(2, IsRequired = true, Name=@"current_hp", DataFormat = DataFormat.TwosComplement)]
		public int current_hp
		{
			get { return _current_hp; }
			set { _current_hp = value; }
		}
		private long _object_id;
		[ProtoMember(3, IsRequired = true, Name=@"object_id", DataFormat = DataFormat.TwosComplement)]
		public long object_id
		{
			get { return _object_id; }
			set { _object_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// default, fury, hero_id and hp, all required; hero_id is the only long.
	/// </summary>
	[Serializable, ProtoContract(Name=@"our_hero")]
	public class our_hero : IExtensible
	{
		private int _default;
		[ProtoMember(1, IsRequired = true, Name=@"default", DataFormat = DataFormat.TwosComplement)]
		public int @default
		{
			get { return _default; }
			set { _default = value; }
		}
		private int _fury;
		[ProtoMember(2, IsRequired = true, Name=@"fury", DataFormat = DataFormat.TwosComplement)]
		public int fury
		{
			get { return _fury; }
			set { _fury = value; }
		}
		private long _hero_id;
		[ProtoMember(3, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private int _hp;
		[ProtoMember(4, IsRequired = true, Name=@"hp", DataFormat = DataFormat.TwosComplement)]
		public int hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A skill level and skill type pair used in hero_info.skill_list; compare skill_infos, which
	/// pairs a level with a skill id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"skill_info")]
	public class skill_info : IExtensible
	{
		private int _skill_lv;
		[ProtoMember(1, IsRequired = true, Name=@"skill_lv", DataFormat = DataFormat.TwosComplement)]
		public int skill_lv
		{
			get { return _skill_lv; }
			set { _skill_lv = value; }
		}
		private int _skill_type;
		[ProtoMember(2, IsRequired = true, Name=@"skill_type", DataFormat = DataFormat.TwosComplement)]
		public int skill_type
		{
			get { return _skill_type; }
			set { _skill_type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A level and skill id pair used in battle_element.skill_list, with lv under tag 1 and
	/// skill_id under tag 2.
	/// </summary>
	[Serializable, ProtoContract(Name=@"skill_infos")]
	public class skill_infos : IExtensible
	{
		private int _lv;
		[ProtoMember(1, IsRequired = true, Name=@"lv", DataFormat = DataFormat.TwosComplement)]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; }
		}
		private int _skill_id;
		[ProtoMember(2, IsRequired = true, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Links one object_id to a list of effect_info entries; an empty effect_list writes only the
	/// object id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"target_effect")]
	public class target_effect : IExtensible
	{
		private readonly List<pb.effect_info> _effect_list = new List<pb.effect_info>();
		[ProtoMember(1, Name=@"effect_list", DataFormat = DataFormat.Default)]
		public List<pb.effect_info> effect_list
		{
			get { return _effect_list; }
		}
		private long _object_id;
		[ProtoMember(2, IsRequired = true, Name=@"object_id", DataFormat = DataFormat.TwosComplement)]
		public long object_id
		{
			get { return _object_id; }
			set { _object_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// ad, reward, state and task_id, all required; task_id is a long and the other three are ints.
	/// </summary>
	[Serializable, ProtoContract(Name=@"task_info")]
	public class task_info : IExtensible
	{
		private int _ad;
		[ProtoMember(1, IsRequired = true, Name=@"ad", DataFormat = DataFormat.TwosComplement)]
		public int ad
		{
			get { return _ad; }
			set { _ad = value; }
		}
		private int _reward;
		[ProtoMember(2, IsRequired = true, Name=@"reward", DataFormat = DataFormat.TwosComplement)]
		public int reward
		{
			get { return _reward; }
			set { _reward = value; }
		}
		private int _state;
		[ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private long _task_id;
		[ProtoMember(4, IsRequired = true, Name=@"task_id", DataFormat = DataFormat.TwosComplement)]
		public long task_id
		{
			get { return _task_id; }
			set { _task_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A type code with a long value, so values beyond the int range fit.
	/// </summary>
	[Serializable, ProtoContract(Name=@"user_attr")]
	public class user_attr : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _value;
		[ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public long value
		{
			// Inside this setter, value is the incoming argument, not the property itself, so the
			// assignment stores the new number.
			get { return _value; }
			set { _value = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// defend_info holds battle_element entries, alongside end_time, head_id, level, an optional
	/// nick_name, type and a long user_id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"warlord_info")]
	public class warlord_info : IExtensible
	{
		private readonly List<pb.battle_element> _defend_info = new List<pb.battle_element>();
		[ProtoMember(1, Name=@"defend_info", DataFormat = DataFormat.Default)]
		public List<pb.battle_element> defend_info
		{
			get { return _defend_info; }
		}
		private int _end_time;
		[ProtoMember(2, IsRequired = true, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
		public int end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}
		private int _head_id;
		[ProtoMember(3, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private int _level;
		[ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Omitted on write while empty, like the other optional strings here.
		/// </summary>
		private string _nick_name = string.Empty;
		[ProtoMember(5, IsRequired = false, Name=@"nick_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private int _type;
		[ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _user_id;
		[ProtoMember(7, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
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
	/// is_open is a required bool, so false is written explicitly; next_battle_time, times and type
	/// are required ints.
	/// </summary>
	[Serializable, ProtoContract(Name=@"well_info")]
	public class well_info : IExtensible
	{
		private bool _is_open;
		[ProtoMember(1, IsRequired = true, Name=@"is_open", DataFormat = DataFormat.Default)]
		public bool is_open
		{
			get { return _is_open; }
			set { _is_open = value; }
		}
		/// <summary>
		/// next_battle_time is an int like battle_info.timestamp, while the mail time fields are
		/// longs.
		/// </summary>
		private int _next_battle_time;
		[ProtoMember(2, IsRequired = true, Name=@"next_battle_time", DataFormat = DataFormat.TwosComplement)]
		public int next_battle_time
		{
			get { return _next_battle_time; }
			set { _next_battle_time = value; }
		}
		private int _times;
		[ProtoMember(3, IsRequired = true, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		private int _type;
		[ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
