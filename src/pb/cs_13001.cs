/*
 * Declares protobuf-net message contracts in numbered pairs, a cs_ class and an sc_ class per
 * number, with sc_13007 and sc_13017 standing alone. Each class only holds data: its properties
 * carry ProtoMember tags that fix the field numbers on the wire, and protobuf-net builds its
 * reading and writing from those attributes. Scalar fields are marked required, so they are
 * written even when they hold zero. List fields are get-only and are filled in place during
 * reading. Every class also keeps an extension slot, so fields it does not declare survive a read
 * and a later write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// Carries no fields, so a fresh instance serializes to an empty payload. Only unknown fields
	/// held in the extension slot would add bytes.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_13001")]
	public class cs_13001 : IExtensible
	{
		/// <summary>
		/// Lazily created store for fields whose tag numbers this class does not declare. It stays
		/// null until protobuf-net first asks for it with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Explicit IExtensible member that protobuf-net calls. Extensible.GetExtensionObject
        /// allocates into the ref field only when createIfMissing is true; otherwise it can hand
        /// back null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13001")]
	public class sc_13001 : IExtensible
	{
		/// <summary>
		/// Readonly and get-only, so protobuf-net adds decoded hero_info entries to this existing
		/// list instead of replacing it. Merging a second payload into the same instance therefore
		/// appends, so clear the list before reusing an object.
		/// </summary>
		private readonly List<pb.hero_info> _hero_list = new List<pb.hero_info>();
		/// <summary>
		/// Not packed: each element goes out as its own field-1 record, with key byte 0x0A, then a
		/// length, then the nested hero_info bytes. An empty list writes nothing at all.
		/// </summary>
		[ProtoMember(1, Name=@"hero_list", DataFormat = DataFormat.Default)]
		public List<pb.hero_info> hero_list
		{
			get { return _hero_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_13002")]
	public class cs_13002 : IExtensible
	{
		/// <summary>
		/// Declared as int, unlike the long hero_id fields from cs_13005 onward. The wire depends
		/// only on the tag number and the varint form, not on the C# type name.
		/// </summary>
		private int _hero_id;
		/// <summary>
		/// TwosComplement writes a plain varint: hero_id 300 becomes key 0x08 followed by 0xAC
		/// 0x02, while any negative value sign-extends to ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public int hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13002")]
	public class sc_13002 : IExtensible
	{
		/// <summary>
		/// With an empty equip_list, an sc_13002 serializes to zero bytes, because empty repeated
		/// fields emit nothing and the class has no other members.
		/// </summary>
		private readonly List<pb.equip_info> _equip_list = new List<pb.equip_info>();
		[ProtoMember(1, Name=@"equip_list", DataFormat = DataFormat.Default)]
		public List<pb.equip_info> equip_list
		{
			get { return _equip_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_13003")]
	public class cs_13003 : IExtensible
	{
		private int _equip_place;
		/// <summary>
		/// Two required ints at tags 1 and 2. With equip_place 3 and template_id 0 the body is 0x08
		/// 0x03 0x10 0x00, and the zero is still written because IsRequired is set.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"equip_place", DataFormat = DataFormat.TwosComplement)]
		public int equip_place
		{
			get { return _equip_place; }
			set { _equip_place = value; }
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

	[Serializable, ProtoContract(Name=@"sc_13003")]
	public class sc_13003 : IExtensible
	{
		private int _return;
		/// <summary>
		/// IsRequired forces output even at 0, so a zero result still arrives as 0x08 0x00 rather
		/// than as an absent field.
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

	[Serializable, ProtoContract(Name=@"cs_13004")]
	public class cs_13004 : IExtensible
	{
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

	[Serializable, ProtoContract(Name=@"sc_13004")]
	public class sc_13004 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_13005")]
	public class cs_13005 : IExtensible
	{
		/// <summary>
		/// 64-bit hero_id encoded as a TwosComplement varint of up to ten bytes, so ids beyond the
		/// int range keep all their bits.
		/// </summary>
		private long _hero_id;
		[ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13005")]
	public class sc_13005 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_13006")]
	public class cs_13006 : IExtensible
	{
		private long _hero_id;
		[ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13006")]
	public class sc_13006 : IExtensible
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

	[Serializable, ProtoContract(Name=@"sc_13007")]
	public class sc_13007 : IExtensible
	{
		/// <summary>
		/// Both ints are written on every serialize. For example, amount 5 with template_id 1001
		/// encodes as 0x08 0x05 0x10 0xE9 0x07.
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

	[Serializable, ProtoContract(Name=@"cs_13010")]
	public class cs_13010 : IExtensible
	{
		private long _hero_id;
		[ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		/// <summary>
		/// Key byte for this tag-2 varint is 0x10. Changing the tag number breaks agreement with
		/// peers that still use 2, while renaming the property does not.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"sc_13010")]
	public class sc_13010 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_13015")]
	public class cs_13015 : IExtensible
	{
		private long _equip_id;
		[ProtoMember(1, IsRequired = true, Name=@"equip_id", DataFormat = DataFormat.TwosComplement)]
		public long equip_id
		{
			get { return _equip_id; }
			set { _equip_id = value; }
		}
		private long _hero_id;
		[ProtoMember(2, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		/// <summary>
		/// Third field, a list of nested enchant_item messages, follows two required longs. Entries
		/// may repeat, and reading keeps them in the order they were written.
		/// </summary>
		private readonly List<pb.enchant_item> _item_list = new List<pb.enchant_item>();
		[ProtoMember(3, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.enchant_item> item_list
		{
			get { return _item_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13015")]
	public class sc_13015 : IExtensible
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

	[Serializable, ProtoContract(Name=@"cs_13016")]
	public class cs_13016 : IExtensible
	{
		/// <summary>
		/// Same two longs at the same tags as cs_13015 but without the item list. A cs_13015
		/// payload with no items therefore has the same bytes as a cs_13016 with equal ids.
		/// </summary>
		private long _equip_id;
		[ProtoMember(1, IsRequired = true, Name=@"equip_id", DataFormat = DataFormat.TwosComplement)]
		public long equip_id
		{
			get { return _equip_id; }
			set { _equip_id = value; }
		}
		private long _hero_id;
		[ProtoMember(2, IsRequired = true, Name=@"hero_id", DataFormat = DataFormat.TwosComplement)]
		public long hero_id
		{
			get { return _hero_id; }
			set { _hero_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_13016")]
	public class sc_13016 : IExtensible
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

	[Serializable, ProtoContract(Name=@"sc_13017")]
	public class sc_13017 : IExtensible
	{
		/// <summary>
		/// The only member. It reuses enchant_item, so its elements decode with the same contract
		/// as cs_13015.item_list.
		/// </summary>
		private readonly List<pb.enchant_item> _item_list = new List<pb.enchant_item>();
		[ProtoMember(1, Name=@"item_list", DataFormat = DataFormat.Default)]
		public List<pb.enchant_item> item_list
		{
			get { return _item_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
