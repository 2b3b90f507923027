/*
 * Declares protobuf-net contracts as cs_ and sc_ classes for 14001, 14100 and 14101, plus cs_14002
 * on its own. The empty cs_ classes serialize to zero bytes unless extension data is held. The
 * others hold required int fields and lists of nested messages, all keyed by tag number. Each
 * instance keeps an extension slot for fields it does not declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	[Serializable, ProtoContract(Name=@"cs_14001")]
	public class cs_14001 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_14001")]
	public class sc_14001 : IExtensible
	{
		/// <summary>
		/// Filled in place on read. task_info items arrive in wire order, and duplicates stay as
		/// separate entries.
		/// </summary>
		private readonly List<pb.task_info> _task_list = new List<pb.task_info>();
		[ProtoMember(1, Name=@"task_list", DataFormat = DataFormat.Default)]
		public List<pb.task_info> task_list
		{
			get { return _task_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_14002")]
	public class cs_14002 : IExtensible
	{
		/// <summary>
		/// Required, so a task_id of 0 is still sent as 0x08 0x00.
		/// </summary>
		private int _task_id;
		[ProtoMember(1, IsRequired = true, Name=@"task_id", DataFormat = DataFormat.TwosComplement)]
		public int task_id
		{
			get { return _task_id; }
			set { _task_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_14100")]
	public class cs_14100 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_14100")]
	public class sc_14100 : IExtensible
	{
		/// <summary>
		/// Three required ints at tags 1 to 3, all written every time. For example, box1_cd 60,
		/// box1_left 2 and box2_cd 0 encode as 08 3C 10 02 18 00.
		/// </summary>
		private int _box1_cd;
		[ProtoMember(1, IsRequired = true, Name=@"box1_cd", DataFormat = DataFormat.TwosComplement)]
		public int box1_cd
		{
			get { return _box1_cd; }
			set { _box1_cd = value; }
		}
		private int _box1_left;
		[ProtoMember(2, IsRequired = true, Name=@"box1_left", DataFormat = DataFormat.TwosComplement)]
		public int box1_left
		{
			get { return _box1_left; }
			set { _box1_left = value; }
		}
		private int _box2_cd;
		[ProtoMember(3, IsRequired = true, Name=@"box2_cd", DataFormat = DataFormat.TwosComplement)]
		public int box2_cd
		{
			get { return _box2_cd; }
			set { _box2_cd = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_14101")]
	public class cs_14101 : IExtensible
	{
		private int _box_id;
		[ProtoMember(1, IsRequired = true, Name=@"box_id", DataFormat = DataFormat.TwosComplement)]
		public int box_id
		{
			get { return _box_id; }
			set { _box_id = value; }
		}
		private int _times;
		[ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}
		/// <summary>
		/// Typed as int rather than bool, so any value set here passes through unchanged as a
		/// varint at tag 3.
		/// </summary>
		private int _want_free;
		[ProtoMember(3, IsRequired = true, Name=@"want_free", DataFormat = DataFormat.TwosComplement)]
		public int want_free
		{
			get { return _want_free; }
			set { _want_free = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_14101")]
	public class sc_14101 : IExtensible
	{
		/// <summary>
		/// This tag-1 list comes before retcode at tag 2. An empty itemlist leaves only the retcode
		/// bytes, for example 0x10 0x00 when retcode is 0.
		/// </summary>
		private readonly List<pb.boxitem_get> _itemlist = new List<pb.boxitem_get>();
		[ProtoMember(1, Name=@"itemlist", DataFormat = DataFormat.Default)]
		public List<pb.boxitem_get> itemlist
		{
			get { return _itemlist; }
		}
		/// <summary>
		/// Required, so retcode is present in every serialized sc_14101, even when the item list is
		/// empty.
		/// </summary>
		private int _retcode;
		[ProtoMember(2, IsRequired = true, Name=@"retcode", DataFormat = DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
