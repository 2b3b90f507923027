/*
 * Declares protobuf-net message classes that come in cs_ and sc_ pairs sharing a numeric suffix,
 * some with no members at all. Each class maps its public properties to fixed field tags through
 * ProtoMember, and the serializer reads and writes through those properties. Scalar members use
 * backing fields whose initial values match their DefaultValue attributes. Repeated members are
 * readonly lists that deserialization fills in place. Every class implements IExtensible with one
 * lazily created extension object, so fields whose tags it does not declare are kept rather than
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace pb
{
	/// <summary>
	/// The tag numbers below, not the property order or names, decide the wire layout. Renumbering
	/// or retyping a member therefore breaks compatibility with any peer that uses the same
	/// contract.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_10001")]
	public class cs_10001 : IExtensible
	{
		/// <summary>
		/// Initialized to string.Empty to agree with DefaultValue(""). protobuf-net skips an
		/// optional member whose value equals its default, so an empty account_name writes no
		/// bytes. A message without tag 1 reads back as an empty string rather than null.
		/// </summary>
		private string _account_name = string.Empty;
		[ProtoMember(1, IsRequired = false, Name=@"account_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string account_name
		{
			get { return _account_name; }
			set { _account_name = value; }
		}
		private int _platform_id;
		/// <summary>
		/// IsRequired = true makes protobuf-net write this field on every serialize, even when it
		/// is 0. TwosComplement encodes it as a plain varint, so 300 takes two bytes (0xAC 0x02)
		/// and any negative value takes ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"platform_id", DataFormat = DataFormat.TwosComplement)]
		public int platform_id
		{
			get { return _platform_id; }
			set { _platform_id = value; }
		}
		private int _server_id;
		/// <summary>
		/// Same required varint encoding as platform_id, under tag 3.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"server_id", DataFormat = DataFormat.TwosComplement)]
		public int server_id
		{
			get { return _server_id; }
			set { _server_id = value; }
		}
		/// <summary>
		/// An empty sign is not written at all, so a receiver cannot tell an empty value from an
		/// absent one.
		/// </summary>
		private string _sign = string.Empty;
		[ProtoMember(4, IsRequired = false, Name=@"sign", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string sign
		{
			get { return _sign; }
			set { _sign = value; }
		}
		private string _suid = string.Empty;
		/// <summary>
		/// Optional string under tag 5, left as string.Empty when the tag is absent.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name=@"suid", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string suid
		{
			get { return _suid; }
			set { _suid = value; }
		}
		private int _time;
		/// <summary>
		/// A 32-bit signed int, so values above 2147483647 cannot be held. Because the field is
		/// required, 0 is still written.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		/// <summary>
		/// Holds any fields read from the wire whose tags this class does not declare. It stays
		/// null until the helper below is asked to create it.
		/// </summary>
		private IExtension extensionObject;
		
        /// <summary>
        /// Delegates to protobuf-net's Extensible helper, which stores a new extension object in
        /// extensionObject only when createIfMissing is true. Reading a message with no unknown
        /// fields therefore allocates nothing. Every class below repeats this pattern.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10001")]
	public class sc_10001 : IExtensible
	{
		private int _result;
		/// <summary>
		/// Required, so result is on the wire even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The nested message defaults to null. A null optional member is not written, and a
		/// message without tag 2 leaves role_info null after deserialization, so callers must check
		/// it before use.
		/// </summary>
		private pb.role _role_info = null;
		[ProtoMember(2, IsRequired = false, Name=@"role_info", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.role role_info
		{
			get { return _role_info; }
			set { _role_info = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no members. An instance with no extension data serializes to an empty payload.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_10002")]
	public class cs_10002 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10002")]
	public class sc_10002 : IExtensible
	{
		/// <summary>
		/// A readonly list with no setter: protobuf-net adds each decoded element to this existing
		/// instance, so the property is never null. Deserializing into a reused object appends to
		/// the elements it already holds. Each element is written as its own length-prefixed tag 1
		/// entry, and an empty list writes nothing.
		/// </summary>
		private readonly List<pb.user_attr> _attrs = new List<pb.user_attr>();
		[ProtoMember(1, Name=@"attrs", DataFormat = DataFormat.Default)]
		public List<pb.user_attr> attrs
		{
			get { return _attrs; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Another memberless message whose payload is empty apart from any extension data.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_10003")]
	public class cs_10003 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10003")]
	public class sc_10003 : IExtensible
	{
		/// <summary>
		/// Follows the same readonly-list pattern as attrs. Zero notices serialize to nothing and
		/// read back as an empty list, not null.
		/// </summary>
		private readonly List<pb.notice_info> _notice_list = new List<pb.notice_info>();
		[ProtoMember(1, Name=@"notice_list", DataFormat = DataFormat.Default)]
		public List<pb.notice_info> notice_list
		{
			get { return _notice_list; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Memberless, like cs_10002 and cs_10003.
	/// </summary>
	[Serializable, ProtoContract(Name=@"cs_10004")]
	public class cs_10004 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10004")]
	public class sc_10004 : IExtensible
	{
		private int _server_now;
		/// <summary>
		/// Required 32-bit signed value ranging from -2147483648 to 2147483647, always written even
		/// when 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"server_now", DataFormat = DataFormat.TwosComplement)]
		public int server_now
		{
			get { return _server_now; }
			set { _server_now = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10011")]
	public class cs_10011 : IExtensible
	{
		private string _nick_name = string.Empty;
		/// <summary>
		/// Optional, so an empty nick_name is omitted from the payload entirely.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"nick_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10011")]
	public class sc_10011 : IExtensible
	{
		private string _nick_name = string.Empty;
		/// <summary>
		/// Shares tag 1 and the empty-string default with the nick_name in cs_10011.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"nick_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private int _return;
		/// <summary>
		/// The @ escapes the C# keyword return for the property name, while Name keeps the wire
		/// name "return". Tag 2 is required, so this field is written even when it is 0.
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

	[Serializable, ProtoContract(Name=@"cs_10012")]
	public class cs_10012 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10012")]
	public class sc_10012 : IExtensible
	{
		private int _buy_times;
		/// <summary>
		/// Required int under tag 1, written even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"buy_times", DataFormat = DataFormat.TwosComplement)]
		public int buy_times
		{
			get { return _buy_times; }
			set { _buy_times = value; }
		}
		private int _vigour_recover_time;
		/// <summary>
		/// Required like buy_times, so both tags appear in every serialized sc_10012.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"vigour_recover_time", DataFormat = DataFormat.TwosComplement)]
		public int vigour_recover_time
		{
			get { return _vigour_recover_time; }
			set { _vigour_recover_time = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10013")]
	public class cs_10013 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10013")]
	public class sc_10013 : IExtensible
	{
		private int _result;
		/// <summary>
		/// A single required int, so the smallest payload is two bytes: the tag byte 0x08 followed
		/// by 0x00 for a value of 0.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"cs_10014")]
	public class cs_10014 : IExtensible
	{
		private int _head_id;
		/// <summary>
		/// Required, so a head_id of 0 is still sent.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10014")]
	public class sc_10014 : IExtensible
	{
		private int _head_id;
		[ProtoMember(1, IsRequired = true, Name=@"head_id", DataFormat = DataFormat.TwosComplement)]
		public int head_id
		{
			get { return _head_id; }
			set { _head_id = value; }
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

	[Serializable, ProtoContract(Name=@"cs_10016")]
	public class cs_10016 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10016")]
	public class sc_10016 : IExtensible
	{
		private string _client_info = string.Empty;
		/// <summary>
		/// Optional string: when empty, the whole message carries no bytes apart from extension
		/// data.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"client_info", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string client_info
		{
			get { return _client_info; }
			set { _client_info = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10017")]
	public class cs_10017 : IExtensible
	{
		private string _client_info = string.Empty;
		/// <summary>
		/// Same layout as sc_10016, but declared as a separate contract type.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"client_info", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string client_info
		{
			get { return _client_info; }
			set { _client_info = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10018")]
	public class cs_10018 : IExtensible
	{
		private int _group_id;
		/// <summary>
		/// Required varint under tag 1.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"group_id", DataFormat = DataFormat.TwosComplement)]
		public int group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10020")]
	public class cs_10020 : IExtensible
	{
		private long _user_id;
		/// <summary>
		/// A 64-bit field encoded as a varint, so a value such as 5 costs one byte and any negative
		/// value costs ten. cs_10021 uses the same layout for its tag 1.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"sc_10020")]
	public class sc_10020 : IExtensible
	{
		private pb.map_user_detail _user_detail = null;
		/// <summary>
		/// Null by default and omitted when null, so user_detail is null after reading a message
		/// without tag 1.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"user_detail", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.map_user_detail user_detail
		{
			get { return _user_detail; }
			set { _user_detail = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10021")]
	public class cs_10021 : IExtensible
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

	[Serializable, ProtoContract(Name=@"sc_10021")]
	public class sc_10021 : IExtensible
	{
		private pb.pvp_user_detail _pvp_user = null;
		/// <summary>
		/// Like user_detail in sc_10020, pvp_user stays null when tag 1 is absent and must be
		/// checked before use.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"pvp_user", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public pb.pvp_user_detail pvp_user
		{
			get { return _pvp_user; }
			set { _pvp_user = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"cs_10023")]
	public class cs_10023 : IExtensible
	{
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10023")]
	public class sc_10023 : IExtensible
	{
		private int _result;
		/// <summary>
		/// Required result under tag 1, matching the layout of sc_10013.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"cs_10024")]
	public class cs_10024 : IExtensible
	{
		private string _nick_name = string.Empty;
		/// <summary>
		/// Optional nick_name with an empty-string default, the same layout as cs_10011.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"nick_name", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name=@"sc_10024")]
	public class sc_10024 : IExtensible
	{
		private int _result;
		/// <summary>
		/// Required result under tag 1, written even when it is 0.
		/// </summary>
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

	[Serializable, ProtoContract(Name=@"cs_10990")]
	public class cs_10990 : IExtensible
	{
		private string _gm_type = string.Empty;
		/// <summary>
		/// Optional string under tag 1, skipped when empty.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"gm_type", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string gm_type
		{
			get { return _gm_type; }
			set { _gm_type = value; }
		}
		private readonly List<long> _para = new List<long>();
		/// <summary>
		/// A repeated long without IsPacked, so each element is written with its own tag 2 header.
		/// For the values 1 and 2 the bytes are 0x10 0x01 0x10 0x02. The readonly list is never
		/// null, and deserialization appends to it.
		/// </summary>
		[ProtoMember(2, Name=@"para", DataFormat = DataFormat.TwosComplement)]
		public List<long> para
		{
			get { return _para; }
		}
		private IExtension extensionObject;
		
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
