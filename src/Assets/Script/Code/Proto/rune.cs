/*
 * Declares protobuf-net message contracts in namespace pb. Most are pairs named cs_N and sc_N that
 * share a numeric suffix, plus the nested records chat, rune_item and rune_inset, which sc_15304,
 * sc_15401 and sc_15402 carry in lists. Each property is bound to a wire tag through ProtoMember,
 * so the tag numbers and DataFormat settings define the binary layout, not the property names or
 * their order. Every class implements IExtensible and keeps a lazily created extension object, so
 * fields with unknown tags survive a deserialize-then-serialize round trip. The classes hold no
 * logic: callers fill properties or lists and pass the instance to the ProtoBuf serializer.
 */
namespace pb {
  using System;
  using ProtoBuf;
  using System.Collections.Generic;
  
  /// <summary>
  /// cs_15100 has no fields, so its serialized body contains no bytes of its own apart from any
  /// retained extension data.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15100")]
  public class cs_15100 : IExtensible
  {
    /// <summary>
    /// Stays null until GetExtensionObject is called with createIfMissing true, for example when
    /// the serializer meets an unknown tag. Every class below repeats this pattern.
    /// </summary>
    private IExtension extensionObject;
    
  
    
    /// <summary>
    /// This is an explicit interface implementation, so it can be reached only through an
    /// IExtensible reference. Extensible.GetExtensionObject creates the object and stores it back
    /// through the ref only when asked to.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15100 returns a list of mail records under tag 1 and has nothing else.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15100")]
  public class sc_15100 : IExtensible
  {
    /// <summary>
    /// The list is readonly and the property has only a getter, so protobuf-net adds decoded items
    /// into this existing instance. mail_list is therefore never null, and it stays empty when
    /// field 1 is absent.
    /// </summary>
    private readonly List<mail> _mail_list = new List<mail>();
    private IExtension extensionObject;
    
  
    public sc_15100() {}
    
    /// <summary>
    /// A repeated field: each mail is written as its own length-delimited nested message with key
    /// byte 0x0A, in list order.
    /// </summary>
    [ProtoMember(1, Name="mail_list", DataFormat = DataFormat.Default)]
    public List<mail> mail_list
    {
      get { return _mail_list; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15101 carries a single required mail_uid.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15101")]
  public class cs_15101 : IExtensible
  {
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public cs_15101() {}
    
    /// <summary>
    /// Because IsRequired is true, the value is written even when it is 0. TwosComplement is a
    /// plain varint, so mail_uid = 300 encodes as 08 AC 02. A negative value takes ten bytes
    /// because it is sign-extended to 64 bits.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15101 pairs a ret value under tag 1 with a mail_uid under tag 2.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15101")]
  public class sc_15101 : IExtensible
  {
    private int _ret;
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public sc_15101() {}
    
    /// <summary>
    /// The key byte for field 1 as a varint is 0x08. Because the field is required, ret = 0 is
    /// still written, as 08 00.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Field 2 as a varint has key byte 0x10. A value of 300 encodes as 10 AC 02.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15102 has the same layout as cs_15101 and cs_15103. Protobuf encodes no type name, so the
  /// bytes alone cannot tell these messages apart; the receiver must know by other means which type
  /// to decode.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15102")]
  public class cs_15102 : IExtensible
  {
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public cs_15102() {}
    
    [ProtoMember(1, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15102 has the same ret-plus-mail_uid layout as sc_15101.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15102")]
  public class sc_15102 : IExtensible
  {
    private int _ret;
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public sc_15102() {}
    
    /// <summary>
    /// The result code is a required int under tag 1.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    [ProtoMember(2, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15103 carries a single required mail_uid, laid out like cs_15101.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15103")]
  public class cs_15103 : IExtensible
  {
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public cs_15103() {}
    
    [ProtoMember(1, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15103 uses the same two required tags as sc_15101 and sc_15102.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15103")]
  public class sc_15103 : IExtensible
  {
    private int _ret;
    private long _mail_uid;
    private IExtension extensionObject;
    
  
    public sc_15103() {}
    
    [ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    [ProtoMember(2, IsRequired = true, Name="mail_uid", DataFormat = DataFormat.TwosComplement)]
    public long mail_uid
    {
      get { return _mail_uid; }
      set { _mail_uid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15104 has no fields of its own.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15104")]
  public class cs_15104 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15104 also has no fields. A decoded instance can differ from a fresh one only in retained
  /// unknown fields.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15104")]
  public class sc_15104 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15199 has no fields, and there is no sc_15199 in this namespace.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15199")]
  public class cs_15199 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15200 has no fields; sc_15200 follows with a single count.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15200")]
  public class cs_15200 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15200 holds one required int, times.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15200")]
  public class sc_15200 : IExtensible
  {
    private int _times;
    private IExtension extensionObject;
    
  
    public sc_15200() {}
    
    /// <summary>
    /// This value is always written, so times = 0 arrives as 08 00 rather than being omitted.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="times", DataFormat = DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15201 sends one required int, shake_times.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15201")]
  public class cs_15201 : IExtensible
  {
    private int _shake_times;
    private IExtension extensionObject;
    
  
    public cs_15201() {}
    
    [ProtoMember(1, IsRequired = true, Name="shake_times", DataFormat = DataFormat.TwosComplement)]
    public int shake_times
    {
      get { return _shake_times; }
      set { _shake_times = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15201 combines a required ret with a repeated list of ints.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15201")]
  public class sc_15201 : IExtensible
  {
    private int _ret;
    /// <summary>
    /// The list is never null and is left empty when no tag-2 entries arrive.
    /// </summary>
    private readonly List<int> _times = new List<int>();
    private IExtension extensionObject;
    
  
    public sc_15201() {}
    
    [ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// No packing is requested, so each element carries its own key. times [3, 5] encodes as 10 03
    /// 10 05.
    /// </summary>
    [ProtoMember(2, Name="times", DataFormat = DataFormat.TwosComplement)]
    public List<int> times
    {
      get { return _times; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// chat is a nested record used by sc_15304. Tags 1 to 8 are required; user_recv and name_recv
  /// are optional and have defaults.
  /// </summary>
  [Serializable, ProtoContract(Name="chat")]
  public class chat : IExtensible
  {
    private long _user_id;
    private int _channel;
    private int _head_id;
    private int _vip_lv;
    /// <summary>
    /// _name and _content have no initializer, so they start as null on a fresh instance.
    /// </summary>
    private string _name;
    private string _content;
    private int _is_sys;
    private int _level;
    /// <summary>
    /// This initializer matches the DefaultValue on user_recv. A message without field 9 therefore
    /// leaves the field at 0.
    /// </summary>
    private long _user_recv = (long)0;
    private string _name_recv = "";
    private IExtension extensionObject;
    
  
    public chat() {}
    
    /// <summary>
    /// A required long written as a varint with key 0x08.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="user_id", DataFormat = DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// A required int with key 0x10. Only its integer value travels on the wire.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="channel", DataFormat = DataFormat.TwosComplement)]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    [ProtoMember(3, IsRequired = true, Name="head_id", DataFormat = DataFormat.TwosComplement)]
    public int head_id
    {
      get { return _head_id; }
      set { _head_id = value; }
    }
    [ProtoMember(4, IsRequired = true, Name="vip_lv", DataFormat = DataFormat.TwosComplement)]
    public int vip_lv
    {
      get { return _vip_lv; }
      set { _vip_lv = value; }
    }
    /// <summary>
    /// DataFormat.Default writes a string as length-delimited UTF-8. Field 5 uses key byte 0x2A, so
    /// "ab" encodes as 2A 02 61 62.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name="name", DataFormat = DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// content is length-delimited too, with key byte 0x32 for field 6.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name="content", DataFormat = DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// is_sys is an int rather than a bool, so any integer value can be carried, not only 0 or 1.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name="is_sys", DataFormat = DataFormat.TwosComplement)]
    public int is_sys
    {
      get { return _is_sys; }
      set { _is_sys = value; }
    }
    /// <summary>
    /// level is a required int under tag 8, with key byte 0x40.
    /// </summary>
    [ProtoMember(8, IsRequired = true, Name="level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Because IsRequired is false and DefaultValue is 0, protobuf-net skips user_recv when it
    /// equals 0. A receiver cannot tell 0 apart from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="user_recv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((long)0)]
    public long user_recv
    {
      get { return _user_recv; }
      set { _user_recv = value; }
    }
    /// <summary>
    /// Likewise, an empty name_recv is not written. The "" initializer keeps decoded instances from
    /// seeing a different default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="name_recv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name_recv
    {
      get { return _name_recv; }
      set { _name_recv = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15300 carries a required channel and content, plus an optional user_id.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15300")]
  public class cs_15300 : IExtensible
  {
    private int _channel;
    private string _content;
    /// <summary>
    /// This default matches DefaultValue((long)0), so leaving user_id unset omits field 3 from the
    /// output.
    /// </summary>
    private long _user_id = (long)0;
    private IExtension extensionObject;
    
  
    public cs_15300() {}
    
    /// <summary>
    /// channel is a required int with key 0x08.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="channel", DataFormat = DataFormat.TwosComplement)]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    /// <summary>
    /// content is a required string with key 0x12. It is never assigned a value until a caller sets
    /// it.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="content", DataFormat = DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// Optional field 3, with key 0x18. It is written only when it is non-zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((long)0)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15300 returns only a required ret.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15300")]
  public class sc_15300 : IExtensible
  {
    private int _ret;
    private IExtension extensionObject;
    
  
    public sc_15300() {}
    
    [ProtoMember(1, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
    public int ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15301 has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15301")]
  public class cs_15301 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15301 returns a repeated list of long ids and a required int.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15301")]
  public class sc_15301 : IExtensible
  {
    /// <summary>
    /// The readonly list means decoding appends to this instance. It is empty when tag 1 is absent.
    /// </summary>
    private readonly List<long> _user_list = new List<long>();
    private int _slient;
    private IExtension extensionObject;
    
  
    public sc_15301() {}
    
    /// <summary>
    /// The list is unpacked, so each id gets its own 0x08 key. An id of 300 adds 08 AC 02.
    /// </summary>
    [ProtoMember(1, Name="user_list", DataFormat = DataFormat.TwosComplement)]
    public List<long> user_list
    {
      get { return _user_list; }
    }
    /// <summary>
    /// slient is a required int under tag 2, always written, even as 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="slient", DataFormat = DataFormat.TwosComplement)]
    public int slient
    {
      get { return _slient; }
      set { _slient = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15302 sends one required long user_id.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15302")]
  public class cs_15302 : IExtensible
  {
    private long _user_id;
    private IExtension extensionObject;
    
  
    public cs_15302() {}
    
    [ProtoMember(1, IsRequired = true, Name="user_id", DataFormat = DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15302 returns two independent repeated lists of nested messages. It relies on the implicit
  /// parameterless constructor that C# supplies.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15302")]
  public class sc_15302 : IExtensible
  {
    private readonly List<hero_info> _hero_list = new List<hero_info>();
    private readonly List<equip_info> _equip_list = new List<equip_info>();
    private IExtension extensionObject;
    
  
    /// <summary>
    /// Each hero_info is a length-delimited nested message under key 0x0A.
    /// </summary>
    [ProtoMember(1, Name="hero_list", DataFormat = DataFormat.Default)]
    public List<hero_info> hero_list
    {
      get { return _hero_list; }
    }
    /// <summary>
    /// Each equip_info is a nested message under key 0x12. Either list may be empty on its own.
    /// </summary>
    [ProtoMember(2, Name="equip_list", DataFormat = DataFormat.Default)]
    public List<equip_info> equip_list
    {
      get { return _equip_list; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15303 sends a target user_id and an int opcode, both required.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15303")]
  public class cs_15303 : IExtensible
  {
    private long _user_id;
    private int _opcode;
    private IExtension extensionObject;
    
  
    public cs_15303() {}
    
    [ProtoMember(1, IsRequired = true, Name="user_id", DataFormat = DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// opcode is a required int under tag 2. Its meaning is not interpreted here.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="opcode", DataFormat = DataFormat.TwosComplement)]
    public int opcode
    {
      get { return _opcode; }
      set { _opcode = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15303 returns a long under tag 1 and the opcode under tag 2.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15303")]
  public class sc_15303 : IExtensible
  {
    private long _banned;
    private int _opcode;
    private IExtension extensionObject;
    
  
    public sc_15303() {}
    
    /// <summary>
    /// banned is a required long, so it can hold values above the int range.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="banned", DataFormat = DataFormat.TwosComplement)]
    public long banned
    {
      get { return _banned; }
      set { _banned = value; }
    }
    [ProtoMember(2, IsRequired = true, Name="opcode", DataFormat = DataFormat.TwosComplement)]
    public int opcode
    {
      get { return _opcode; }
      set { _opcode = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15304 carries only a list of chat records and has no counterpart request type.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15304")]
  public class sc_15304 : IExtensible
  {
    private readonly List<chat> _msg = new List<chat>();
    private IExtension extensionObject;
    
  
    /// <summary>
    /// Each chat record is written as its own length-delimited entry with key 0x0A. An empty list
    /// produces no bytes.
    /// </summary>
    [ProtoMember(1, Name="msg", DataFormat = DataFormat.Default)]
    public List<chat> msg
    {
      get { return _msg; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15401 has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15401")]
  public class cs_15401 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15401 returns rune_item records under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15401")]
  public class sc_15401 : IExtensible
  {
    private readonly List<rune_item> _rune_item_list = new List<rune_item>();
    private IExtension extensionObject;
    
  
    /// <summary>
    /// The list is repeated and never null. Entries keep their wire order.
    /// </summary>
    [ProtoMember(1, Name="rune_item_list", DataFormat = DataFormat.Default)]
    public List<rune_item> rune_item_list
    {
      get { return _rune_item_list; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// rune_item pairs a rune_id with an amount. Both are required ints.
  /// </summary>
  [Serializable, ProtoContract(Name="rune_item")]
  public class rune_item : IExtensible
  {
    private int _rune_id;
    private int _amount;
    private IExtension extensionObject;
    
  
    public rune_item() {}
    
    /// <summary>
    /// rune_id is written as a varint with key 0x08.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="rune_id", DataFormat = DataFormat.TwosComplement)]
    public int rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    /// <summary>
    /// amount is written as a varint with key 0x10. A negative amount would take ten bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name="amount", DataFormat = DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15402 has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15402")]
  public class cs_15402 : IExtensible
  {
    private IExtension extensionObject;
    
  
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15402 returns rune_inset records under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15402")]
  public class sc_15402 : IExtensible
  {
    private readonly List<rune_inset> _rune_inset_list = new List<rune_inset>();
    private IExtension extensionObject;
    
  
    [ProtoMember(1, Name="rune_inset_list", DataFormat = DataFormat.Default)]
    public List<rune_inset> rune_inset_list
    {
      get { return _rune_inset_list; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// rune_inset pairs helo_id with rune_id. Both are required ints.
  /// </summary>
  [Serializable, ProtoContract(Name="rune_inset")]
  public class rune_inset : IExtensible
  {
    private int _helo_id;
    private int _rune_id;
    private IExtension extensionObject;
    
  
    public rune_inset() {}
    
    /// <summary>
    /// Tag 1 holds helo_id, under the name helo_id as it stands.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="helo_id", DataFormat = DataFormat.TwosComplement)]
    public int helo_id
    {
      get { return _helo_id; }
      set { _helo_id = value; }
    }
    [ProtoMember(2, IsRequired = true, Name="rune_id", DataFormat = DataFormat.TwosComplement)]
    public int rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15403 sends one required rune_id.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15403")]
  public class cs_15403 : IExtensible
  {
    private int _rune_id;
    private IExtension extensionObject;
    
  
    public cs_15403() {}
    
    [ProtoMember(1, IsRequired = true, Name="rune_id", DataFormat = DataFormat.TwosComplement)]
    public int rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15403 returns a single required int named return.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15403")]
  public class sc_15403 : IExtensible
  {
    private int _return;
    private IExtension extensionObject;
    
  
    public sc_15403() {}
    
    [ProtoMember(1, IsRequired = true, Name="return", DataFormat = DataFormat.TwosComplement)]
    public int @return
    {
      get { return _return; }
      set { _return = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15404 has the same layout as cs_15403, a single required rune_id under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15404")]
  public class cs_15404 : IExtensible
  {
    private int _rune_id;
    private IExtension extensionObject;
    
  
    public cs_15404() {}
    
    [ProtoMember(1, IsRequired = true, Name="rune_id", DataFormat = DataFormat.TwosComplement)]
    public int rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// sc_15404 has the same layout as sc_15403.
  /// </summary>
  [Serializable, ProtoContract(Name="sc_15404")]
  public class sc_15404 : IExtensible
  {
    private int _return;
    private IExtension extensionObject;
    
  
    public sc_15404() {}
    
    [ProtoMember(1, IsRequired = true, Name="return", DataFormat = DataFormat.TwosComplement)]
    public int @return
    {
      get { return _return; }
      set { _return = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  /// <summary>
  /// cs_15405 sends one required helo_id.
  /// </summary>
  [Serializable, ProtoContract(Name="cs_15405")]
  public class cs_15405 : IExtensible
  {
    private int _helo_id;
    private IExtension extensionObject;
    
  
    public cs_15405() {}
    
    [ProtoMember(1, IsRequired = true, Name="helo_id", DataFormat = DataFormat.TwosComplement)]
    public int helo_id
    {
      get { return _helo_id; }
      set { _helo_id = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
  [Serializable, ProtoContract(Name="sc_15405")]
  public class sc_15405 : IExtensible
  {
    private int _return;
    private IExtension extensionObject;
    
  
    public sc_15405() {}
    
    [ProtoMember(1, IsRequired = true, Name="return", DataFormat = DataFormat.TwosComplement)]
    public int @return
    {
      get { return _return; }
      set { _return = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  
  }
}
