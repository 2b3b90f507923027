/*
 * Declares protobuf-net message contracts that only hold field values. protobuf-net's serializer
 * reads the ProtoContract and ProtoMember attributes to map each property to a numbered wire
 * field. Classes mostly come in cs_ and sc_ pairs that share a number, though cs_11012 has no sc_
 * partner. Nested types such as instance_info, drop_info, battle_data and well_info are written as
 * embedded length-delimited messages. Every class keeps an extension slot, so fields with tags it
 * does not declare can be kept through a read-and-rewrite cycle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// The contract Name only labels the message in schema output. The protobuf wire format carries
	/// field numbers, not names, so renaming a class or property leaves the bytes unchanged.
	/// Changing a ProtoMember number does change them.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_11001")]
	public class cs_11001 : IExtensible
	{
		/// <summary>
		/// Backing field for tag 1. Its default of 0 is what a fresh instance sends if the property
		/// is never assigned.
		/// </summary>
		private int _chater_id;
		/// <summary>
		/// IsRequired = true makes protobuf-net write the field even when it is 0. TwosComplement
		/// is plain varint, so 5 encodes as 08 05, while a negative value such as -1 takes ten
		/// bytes because no ZigZag step is applied.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"chater_id", DataFormat = DataFormat.TwosComplement)]
		public int chater_id
		{
			get { return _chater_id; }
			set { _chater_id = value; }
		}
		private int _instance_type;
		[ProtoMember(2, IsRequired = true, Name=@"instance_type", DataFormat = DataFormat.TwosComplement)]
		public int instance_type
		{
			get { return _instance_type; }
			set { _instance_type = value; }
		}
		/// <summary>
		/// Stays null until protobuf-net keeps unknown fields during a read, or until
		/// GetExtensionObject is called with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Explicit interface implementation, so it is reached only through IExtensible. Passing
        /// the field by ref lets Extensible create and store the extension object on first demand.
        /// With createIfMissing false it returns whatever is stored, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11001")]
	public class sc_11001 : IExtensible
	{
		/// <summary>
		/// The list is readonly and exposed without a setter, so protobuf-net fills it in place.
		/// Deserializing into an instance that already holds entries appends to them rather than
		/// replacing them. The list is never null, and an empty list writes nothing.
		/// </summary>
		private readonly List<pb.instance_info> _instance_list = new List<pb.instance_info>();
		/// <summary>
		/// Repeated field without IsRequired. Each element goes out as its own field-1 entry
		/// holding an embedded message, in list order.
		/// </summary>
		[ProtoMember(1, Name=@"instance_list", DataFormat = DataFormat.Default)]
		public List<pb.instance_info> instance_list
		{
			get { return _instance_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11003")]
	public class cs_11003 : IExtensible
	{
		/// <summary>
		/// The repeated longs are not packed. Three ids become three separate field-1 varints, each
		/// carrying its own key byte.
		/// </summary>
		private readonly List<long> _hero_list = new List<long>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.TwosComplement)]
		public List<long> hero_list
		{
			get { return _hero_list; }
		}
		private int _instance_id;
		/// <summary>
		/// Written even when 0, which makes it indistinguishable on the wire from an explicitly
		/// sent zero.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11003")]
	public class sc_11003 : IExtensible
	{
		/// <summary>
		/// boss_award and common_award share one element type and differ only in tag, 1 versus 2.
		/// Swapping the numbers would swap the lists for any peer.
		/// </summary>
		private readonly List<pb.drop_info> _boss_award = new List<pb.drop_info>();
		[ProtoMember(1, Name=@"boss_award", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> boss_award
		{
			get { return _boss_award; }
		}
		private readonly List<pb.drop_info> _common_award = new List<pb.drop_info>();
		[ProtoMember(2, Name=@"common_award", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> common_award
		{
			get { return _common_award; }
		}
		private int _instance_id;
		[ProtoMember(3, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		private int _return;
		[ProtoMember(4, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11004")]
	public class cs_11004 : IExtensible
	{
		/// <summary>
		/// A list of embedded instance_battle messages. Element order on the wire is the order in
		/// this list.
		/// </summary>
		private readonly List<pb.instance_battle> _battle_field_data = new List<pb.instance_battle>();
		[ProtoMember(1, Name=@"battle_field_data", DataFormat = DataFormat.Default)]
		public List<pb.instance_battle> battle_field_data
		{
			get { return _battle_field_data; }
		}
		private int _instance_id;
		[ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		private int _result;
		/// <summary>
		/// Required tag 3, so a result of 0 is still sent explicitly.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11004")]
	public class sc_11004 : IExtensible
	{
		/// <summary>
		/// First of two required ints. An instance left untouched serializes as 08 00 10 00.
		/// </summary>
		private int _evaluate;
		[ProtoMember(1, IsRequired = true, Name=@"evaluate", DataFormat = DataFormat.TwosComplement)]
		public int evaluate
		{
			get { return _evaluate; }
			set { _evaluate = value; }
		}
		private int _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11005")]
	public class cs_11005 : IExtensible
	{
		/// <summary>
		/// Same shape as field 1 of cs_11003 but without an instance_id, so the message carries
		/// only the id list.
		/// </summary>
		private readonly List<long> _hero_list = new List<long>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.TwosComplement)]
		public List<long> hero_list
		{
			get { return _hero_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11005")]
	public class sc_11005 : IExtensible
	{
		/// <summary>
		/// Tag 1 is the property's only wire identity. The spelling vaild matters only to schema
		/// output and to C# callers.
		/// </summary>
		private int _vaild;
		[ProtoMember(1, IsRequired = true, Name=@"vaild", DataFormat = DataFormat.TwosComplement)]
		public int vaild
		{
			get { return _vaild; }
			set { _vaild = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11006")]
	public class cs_11006 : IExtensible
	{
		/// <summary>
		/// Optional embedded message. With IsRequired false and DefaultValue(null) it is omitted
		/// while null, and if the field is absent on the wire it stays null after reading, so
		/// consumers must check for null.
		/// </summary>
		private pb.battle_data _battle_field_data = null;
		[ProtoMember(1, IsRequired = false, Name=@"battle_field_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.battle_data battle_field_data
		{
			get { return _battle_field_data; }
			set { _battle_field_data = value; }
		}
		private int _result;
		/// <summary>
		/// Tag 2 is written whether or not battle_field_data is present.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11006")]
	public class sc_11006 : IExtensible
	{
		private int _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11007")]
	public class cs_11007 : IExtensible
	{
		/// <summary>
		/// This list holds int elements, while cs_11003 and cs_11005 use long for the same field
		/// name. Each class fixes its own element type independently.
		/// </summary>
		private readonly List<int> _hero_list = new List<int>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> hero_list
		{
			get { return _hero_list; }
		}
		private long _user_id;
		/// <summary>
		/// A long carried as a varint, so large positive ids take up to ten bytes.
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

	[Serializable, ProtoContract(Name=@"sc_11007")]
	public class sc_11007 : IExtensible
	{
		private int _return;
		[ProtoMember(1, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private long _user_id;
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

	[Serializable, ProtoContract(Name=@"cs_11008")]
	public class cs_11008 : IExtensible
	{
		/// <summary>
		/// Same optional pattern as cs_11006, plus a required user_id under tag 3.
		/// </summary>
		private pb.battle_data _battle_field_data = null;
		[ProtoMember(1, IsRequired = false, Name=@"battle_field_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.battle_data battle_field_data
		{
			get { return _battle_field_data; }
			set { _battle_field_data = value; }
		}
		private int _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private long _user_id;
		[ProtoMember(3, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11008")]
	public class sc_11008 : IExtensible
	{
		/// <summary>
		/// Three required ints, all always written, so a reader sees zeros explicitly rather than
		/// defaults.
		/// </summary>
		private int _award_copper;
		[ProtoMember(1, IsRequired = true, Name=@"award_copper", DataFormat = DataFormat.TwosComplement)]
		public int award_copper
		{
			get { return _award_copper; }
			set { _award_copper = value; }
		}
		private int _honor_medal;
		[ProtoMember(2, IsRequired = true, Name=@"honor_medal", DataFormat = DataFormat.TwosComplement)]
		public int honor_medal
		{
			get { return _honor_medal; }
			set { _honor_medal = value; }
		}
		private int _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11009")]
	public class cs_11009 : IExtensible
	{
		/// <summary>
		/// Same battle_data type as cs_11006 and cs_11008 but named battle_data. The tag is still
		/// 1, so the bytes match those classes.
		/// </summary>
		private pb.battle_data _battle_data = null;
		[ProtoMember(1, IsRequired = false, Name=@"battle_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.battle_data battle_data
		{
			get { return _battle_data; }
			set { _battle_data = value; }
		}
		/// <summary>
		/// Typed as the ResultType enum, while cs_11010's result is a plain int under the same tag.
		/// </summary>
		private ResultType _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public ResultType result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11009")]
	public class sc_11009 : IExtensible
	{
		/// <summary>
		/// Five required fields, tags 1 to 5. An instance with every value at 0 still produces ten
		/// bytes.
		/// </summary>
		private int _new_point;
		[ProtoMember(1, IsRequired = true, Name=@"new_point", DataFormat = DataFormat.TwosComplement)]
		public int new_point
		{
			get { return _new_point; }
			set { _new_point = value; }
		}
		private int _new_stage;
		[ProtoMember(2, IsRequired = true, Name=@"new_stage", DataFormat = DataFormat.TwosComplement)]
		public int new_stage
		{
			get { return _new_stage; }
			set { _new_stage = value; }
		}
		private int _old_stage;
		[ProtoMember(3, IsRequired = true, Name=@"old_stage", DataFormat = DataFormat.TwosComplement)]
		public int old_stage
		{
			get { return _old_stage; }
			set { _old_stage = value; }
		}
		private int _point_change;
		[ProtoMember(4, IsRequired = true, Name=@"point_change", DataFormat = DataFormat.TwosComplement)]
		public int point_change
		{
			get { return _point_change; }
			set { _point_change = value; }
		}
		/// <summary>
		/// ResultType again, here under tag 5 rather than tag 2.
		/// </summary>
		private ResultType _result;
		[ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public ResultType result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11010")]
	public class cs_11010 : IExtensible
	{
		/// <summary>
		/// Same layout as cs_11009 except that result is an int.
		/// </summary>
		private pb.battle_data _battle_data = null;
		[ProtoMember(1, IsRequired = false, Name=@"battle_data", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.battle_data battle_data
		{
			get { return _battle_data; }
			set { _battle_data = value; }
		}
		private int _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11010")]
	public class sc_11010 : IExtensible
	{
		private int _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11012")]
	public class cs_11012 : IExtensible
	{
		/// <summary>
		/// The only field in the class. An instance_id of 300 encodes as 08 AC 02: key byte 08,
		/// then the varint with its low seven bits first.
		/// </summary>
		private int _instance_id;
		[ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11013")]
	public class cs_11013 : IExtensible
	{
		private int _instance_id;
		[ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = DataFormat.TwosComplement)]
		public int instance_id
		{
			get { return _instance_id; }
			set { _instance_id = value; }
		}
		/// <summary>
		/// Required count paired with instance_id. A value of 0 is sent explicitly.
		/// </summary>
		private int _times;
		[ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11013")]
	public class sc_11013 : IExtensible
	{
		/// <summary>
		/// exp_item holds drop_info while item_get holds a different type, drop. They are separate
		/// embedded message types under tags 1 and 2.
		/// </summary>
		private readonly List<pb.drop_info> _exp_item = new List<pb.drop_info>();
		[ProtoMember(1, Name=@"exp_item", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> exp_item
		{
			get { return _exp_item; }
		}
		private readonly List<pb.drop> _item_get = new List<pb.drop>();
		[ProtoMember(2, Name=@"item_get", DataFormat = DataFormat.Default)]
		public List<pb.drop> item_get
		{
			get { return _item_get; }
		}
		private int _ret;
		/// <summary>
		/// Named ret here, where other responses in this file use return.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"cs_11201")]
	public class cs_11201 : IExtensible
	{
		/// <summary>
		/// Single required int, so a default instance encodes as 08 00.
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

	[Serializable, ProtoContract(Name=@"sc_11201")]
	public class sc_11201 : IExtensible
	{
		/// <summary>
		/// Three required ints under tags 1 to 3. They are written in tag order, and
		/// next_battle_time comes first.
		/// </summary>
		private int _next_battle_time;
		[ProtoMember(1, IsRequired = true, Name=@"next_battle_time", DataFormat = DataFormat.TwosComplement)]
		public int next_battle_time
		{
			get { return _next_battle_time; }
			set { _next_battle_time = value; }
		}
		private int _times;
		[ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		private int _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11202")]
	public class cs_11202 : IExtensible
	{
		/// <summary>
		/// An int list, like cs_11007, rather than long. It is followed by required level and type.
		/// </summary>
		private readonly List<int> _hero_list = new List<int>();
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> hero_list
		{
			get { return _hero_list; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11202")]
	public class sc_11202 : IExtensible
	{
		/// <summary>
		/// The same two award lists as sc_11003 under tags 1 and 2, with level, return and type
		/// after them in place of instance_id.
		/// </summary>
		private readonly List<pb.drop_info> _boss_award = new List<pb.drop_info>();
		[ProtoMember(1, Name=@"boss_award", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> boss_award
		{
			get { return _boss_award; }
		}
		private readonly List<pb.drop_info> _common_award = new List<pb.drop_info>();
		[ProtoMember(2, Name=@"common_award", DataFormat = DataFormat.Default)]
		public List<pb.drop_info> common_award
		{
			get { return _common_award; }
		}
		private int _level;
		[ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _return;
		[ProtoMember(4, IsRequired = true, Name=@"return", DataFormat = DataFormat.TwosComplement)]
		public int @return
		{
			get { return _return; }
			set { _return = value; }
		}
		private int _type;
		[ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_11204")]
	public class cs_11204 : IExtensible
	{
		/// <summary>
		/// Same list as cs_11004, with level, result and type after it at tags 2 to 4.
		/// </summary>
		private readonly List<pb.instance_battle> _battle_field_data = new List<pb.instance_battle>();
		[ProtoMember(1, Name=@"battle_field_data", DataFormat = DataFormat.Default)]
		public List<pb.instance_battle> battle_field_data
		{
			get { return _battle_field_data; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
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

	[Serializable, ProtoContract(Name=@"sc_11204")]
	public class sc_11204 : IExtensible
	{
		/// <summary>
		/// Four required ints. Every one is written even at 0.
		/// </summary>
		private int _evaluate;
		[ProtoMember(1, IsRequired = true, Name=@"evaluate", DataFormat = DataFormat.TwosComplement)]
		public int evaluate
		{
			get { return _evaluate; }
			set { _evaluate = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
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

	[Serializable, ProtoContract(Name=@"cs_11205")]
	public class cs_11205 : IExtensible
	{
		/// <summary>
		/// No declared fields, so an instance without extension data serializes to zero bytes.
		/// </summary>
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_11205")]
	public class sc_11205 : IExtensible
	{
		/// <summary>
		/// Repeated embedded well_info messages under tag 1. An empty list yields an empty message.
		/// </summary>
		private readonly List<pb.well_info> _info_list = new List<pb.well_info>();
		[ProtoMember(1, Name=@"info_list", DataFormat = DataFormat.Default)]
		public List<pb.well_info> info_list
		{
			get { return _info_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
