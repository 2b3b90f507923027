/*
 * Describes wire messages for the protobuf-net serializer: each class is a plain property bag
 * whose ProtoMember attributes fix the field number, name and encoding, and the library reads
 * those attributes to write and parse bytes. Player data comes at several depths: role and
 * map_user are flat records, map_user embeds two position messages, and map_user_detail and
 * pvp_user_detail each carry a list of map_hero_detail, which in turn nests skill and equipment
 * lists. battle_attribute, item_info, item_get and equip_info are flat records. No state is shared
 * between instances; each holds its own extension store.
 */
namespace pb {
  /// <summary>
  /// Name sets the message name protobuf-net reports for this type, but the bytes on the wire carry
  /// only field numbers, so renaming the class or this Name leaves the encoding unchanged while
  /// renumbering any ProtoMember breaks compatibility with the other side.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"role")]
  public class role : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Encoded as a varint under field 1: a value such as 300 takes two bytes (AC 02) after the
    /// one-byte tag 08, while any negative value takes ten bytes because TwosComplement
    /// sign-extends it to 64 bits.
    /// </summary>
    private long _user_id;
    private int _account_id;    
    private string _nick_name;
    private int _server_id;
    private int _head_id;
    private int _login_count;
    /// <summary>
    /// Starts null and is created on demand through GetExtensionObject; protobuf-net keeps fields
    /// whose numbers this class does not declare in it, so they are written back out when the same
    /// instance is serialized again instead of being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Implemented explicitly, so it is reachable only through IExtensible; with createIfMissing
    /// false it returns the current store, which stays null until something is put there, and with
    /// true the ref lets the helper allocate the store and assign it into the field once.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor before assigning each
    /// decoded field, so removing it or replacing it with only a parameterised one stops
    /// deserialization of this type.
    /// </summary>
    public role() {}

      /// <summary>
      /// IsRequired = true makes protobuf-net write the value even when it equals zero, so a
      /// user_id of 0 still costs two bytes (08 00) rather than being left out.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long user_id
      {
        get { return _user_id; }
        set {_user_id = value;}
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int account_id
      {
        get { return _account_id; }
        set {_account_id = value;}
      }

      /// <summary>
      /// Strings go out length-prefixed in UTF-8 under tag 1A: a four-letter ASCII name becomes 1A
      /// 04 followed by its four bytes, six bytes in all; characters outside ASCII take two to four
      /// bytes each, so the prefix counts bytes, not characters.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string nick_name
      {
        get { return _nick_name; }
        set { _nick_name = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int server_id
      {
        get { return _server_id; }
        set { _server_id = value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"head_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int head_id
      {
        get { return _head_id; }
        set { _head_id = value; }
      }

      /// <summary>
      /// Field 6 holds login_count here, while map_user uses field 6 for model_id and
      /// map_user_detail for level, so these messages agree only on fields 1 to 5; parsing one as
      /// another would put a login count into a different property.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"login_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int login_count
      {
        get { return _login_count; }
        set { _login_count = value; }
      }
  }
  
  /// <summary>
  /// All six fields are required, so every serialized position writes all of them, zeros included;
  /// at one tag byte plus at least one value byte each, an all-zero position takes twelve bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"position")]
  public class position : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private int _z;
	/// <summary>
	/// Rotation is held as whole ints just like the coordinates; the properties do no conversion,
	/// so any fractional value must already be scaled or rounded by whoever assigns it.
	/// </summary>
	private int _rotX;
	private int _rotY;
	private int _rotZ;

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public position() {}

      /// <summary>
      /// Negative coordinates are accepted but costly: under TwosComplement a value of -1 is
      /// sign-extended and written as ten bytes, where the ZigZag format would need one.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int x
      {
        get { return _x; }
        set { _x= value; }
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int y
      {
        get { return _y; }
        set { _y= value; }
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int z
      {
        get { return _z; }
        set { _z= value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rotX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int rotX
      {
        get { return _rotX; }
        set { _rotX= value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rotY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int rotY
      {
        get { return _rotY; }
        set { _rotY= value; }
      }

      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rotZ", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int rotZ
      {
        get { return _rotZ; }
        set { _rotZ= value; }
      }
  }

  
  /// <summary>
  /// Shares fields 1 to 10, with identical numbers, types and formats, with pvp_user_detail, so
  /// bytes written from either class parse into the other; fields 1 to 5 also match role and
  /// map_user.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"map_user_detail")]
  public class map_user_detail : global::ProtoBuf.IExtensible
  {
    private long _user_id;
    private int _account_id;    
    private string _nick_name;
    private int _server_id;
    private int _head_id;
    private int _level;
    private int _estimate;
    private int _rank;
    private int _stage;

    /// <summary>
    /// The list exists from construction and has no setter, so protobuf-net fills it by calling Add
    /// on this instance; deserializing into an object that already holds heroes appends to them
    /// rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<map_hero_detail> _hero_list = new global::System.Collections.Generic.List<map_hero_detail>();

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public map_user_detail() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long user_id
      {
        get { return _user_id; }
        set {_user_id = value;}
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int account_id
      {
        get { return _account_id; }
        set {_account_id = value;}
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string nick_name
      {
        get { return _nick_name; }
        set { _nick_name = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int server_id
      {
        get { return _server_id; }
        set { _server_id = value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"head_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int head_id
      {
        get { return _head_id; }
        set { _head_id = value; }
      }

      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int level
      {
        get { return _level; }
        set { _level = value; }
      }

      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"estimate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int estimate
      {
        get { return _estimate; }
        set { _estimate = value; }
      }

      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int rank
      {
        get { return _rank; }
        set { _rank = value; }
      }

	  [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int stage
      {
        get { return _stage; }
        set { _stage = value; }
      }

      /// <summary>
      /// Each hero is written as its own field-10 entry holding a length-prefixed map_hero_detail;
      /// an empty list writes nothing, and when no entries arrive hero_list stays an empty list
      /// rather than null.
      /// </summary>
      [global::ProtoBuf.ProtoMember(10, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<map_hero_detail> hero_list
      {
        get { return _hero_list; }
      }

  }
  
  /// <summary>
  /// Nested inside both user detail messages, with its own skill and equipment lists beneath it;
  /// each level is length-prefixed, so a hero's byte count includes all of its entries and the
  /// enclosing user message's count includes all of its heroes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"map_hero_detail")]
  public class map_hero_detail : global::ProtoBuf.IExtensible
  {
  	private long _hero_id;
  	/// <summary>
  	/// Repeats the owning user's id as a 64-bit value at field 2, the same type as user_id in
  	/// map_user_detail; the property stores whatever is assigned, with no check that it equals the
  	/// enclosing message's user_id.
  	/// </summary>
  	private long _user_id;
  	private int _template_id;
  	private int _level;
  	/// <summary>
  	/// Experience is 64-bit while level is 32-bit; both are varints, so small values cost the same
  	/// few bytes regardless of declared width.
  	/// </summary>
  	private long _exp;
  	private int _quality_lv;
  	private int _star_lv;
  	private int _estimate;

  	/// <summary>
  	/// Both lists are created with the object and have no setter, so callers and the deserializer
  	/// alike add entries through the getter; clearing them is the only way to reuse an instance
  	/// without old entries accumulating.
  	/// </summary>
  	private readonly global::System.Collections.Generic.List<skill_info> _skill_list = new global::System.Collections.Generic.List<skill_info>();
  	private readonly global::System.Collections.Generic.List<equip_info> _equip_list = new global::System.Collections.Generic.List<equip_info>();

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public map_hero_detail() {}

	  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long hero_id
      {
        get { return _hero_id; }
        set {_hero_id = value;}
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long user_id
      {
        get { return _user_id; }
        set {_user_id = value;}
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int template_id
      {
        get { return _template_id; }
        set { _template_id = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int level
      {
        get { return _level; }
        set { _level = value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long exp
      {
        get { return _exp; }
        set { _exp = value; }
      }

      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"quality_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int quality_lv
      {
        get { return _quality_lv; }
        set { _quality_lv = value; }
      }

      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"star_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int star_lv
      {
        get { return _star_lv; }
        set { _star_lv = value; }
      }

      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"estimate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int estimate
      {
        get { return _estimate; }
        set { _estimate = value; }
      }

      [global::ProtoBuf.ProtoMember(9, Name=@"skill_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<skill_info> skill_list
      {
        get { return _skill_list; }
      }

  	  /// <summary>
  	  /// Field 10 still fits a one-byte tag, 52 for a length-delimited entry, so each equipment
  	  /// entry costs that tag byte plus its length prefix before the equip_info body.
  	  /// </summary>
  	  [global::ProtoBuf.ProtoMember(10, Name=@"equip_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<equip_info> equip_list
      {
        get { return _equip_list; }
      }
  }

  
  /// <summary>
  /// Embeds position sub-messages instead of a hero list: current is required and terminal
  /// optional, and both start as null, so a new map_user has no positions until they are assigned.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"map_user")]
  public class map_user : global::ProtoBuf.IExtensible
  {
    private long _user_id;
    private int _account_id;    
    private string _nick_name;
    private int _server_id;
    private int _head_id;
    private int _model_id;
    private int _level;
    private int _vip_lv;
    private int _map_id;

    /// <summary>
    /// position is a reference type, so assigning the same instance to both current and terminal
    /// makes them share one object, and a later change to its coordinates shows through both
    /// properties.
    /// </summary>
    private position _current = null;
    private position _terminal = null;

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public map_user() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long user_id
      {
        get { return _user_id; }
        set {_user_id = value;}
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int account_id
      {
        get { return _account_id; }
        set {_account_id = value;}
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string nick_name
      {
        get { return _nick_name; }
        set { _nick_name = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int server_id
      {
        get { return _server_id; }
        set { _server_id = value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"head_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int head_id
      {
        get { return _head_id; }
        set { _head_id = value; }
      }

      /// <summary>
      /// model_id takes field 6, the number role uses for login_count, so the map_user and role
      /// layouts diverge from this field onward.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"model_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int model_id
      {
        get { return _model_id; }
        set { _model_id = value; }
      }

      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int level
      {
        get { return _level; }
        set { _level = value; }
      }

      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"vip_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int vip_lv
      {
        get { return _vip_lv; }
        set { _vip_lv = value; }
      }

	  [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int map_id
      {
        get { return _map_id; }
        set { _map_id = value; }
      }
	  
      /// <summary>
      /// Required with no DefaultValue, so a set current is always written as a length-prefixed
      /// position under tag 52; since all six position fields are required too, an all-zero current
      /// costs two header bytes plus a twelve-byte body.
      /// </summary>
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"current", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public position current
      {
        get { return _current; }
        set {_current = value;}
      }

	  /// <summary>
	  /// DefaultValue(null) with IsRequired = false means a null terminal is left out of the bytes,
	  /// and when field 11 is absent on read the property keeps the null it was constructed with.
	  /// </summary>
	  [global::System.ComponentModel.DefaultValue(null)]
	  [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"terminal", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public position terminal
	  {
		  get { return _terminal; }
		  set { _terminal = value; }
	  }
	  
  }

  
  /// <summary>
  /// Field for field the same contract as map_user_detail under a different message name; it reuses
  /// map_hero_detail for its hero list, so any change to that type alters both messages' bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pvp_user_detail")]
  public class pvp_user_detail : global::ProtoBuf.IExtensible
  {
	  private long _user_id;
    private int _account_id;    
    private string _nick_name;
    private int _server_id;
    private int _head_id;
    private int _level;
    private int _estimate;
    private int _rank;
    private int _stage;

    private readonly global::System.Collections.Generic.List<map_hero_detail> _hero_list = new global::System.Collections.Generic.List<map_hero_detail>();

    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    public pvp_user_detail() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public long user_id
      {
        get { return _user_id; }
        set {_user_id = value;}
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int account_id
      {
        get { return _account_id; }
        set {_account_id = value;}
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string nick_name
      {
        get { return _nick_name; }
        set { _nick_name = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int server_id
      {
        get { return _server_id; }
        set { _server_id = value; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"head_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int head_id
      {
        get { return _head_id; }
        set { _head_id = value; }
      }

      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int level
      {
        get { return _level; }
        set { _level = value; }
      }

      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"estimate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int estimate
      {
        get { return _estimate; }
        set { _estimate = value; }
      }

      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int rank
      {
        get { return _rank; }
        set { _rank = value; }
      }

	  [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int stage
      {
        get { return _stage; }
        set { _stage = value; }
      }

      [global::ProtoBuf.ProtoMember(10, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<map_hero_detail> hero_list
      {
        get { return _hero_list; }
      }
  }

  
  /// <summary>
  /// Every field is optional with a DefaultValue of zero, so protobuf-net writes only the stats
  /// that differ from zero and a freshly constructed instance serializes to no bytes; on read, a
  /// stat that was not sent stays 0, so zero and absent cannot be told apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battle_attribute")]
  public class battle_attribute : global::ProtoBuf.IExtensible
  {
	  /// <summary>
	  /// The first three stats are floats written as fixed 32-bit values: strength 12.5 costs the
	  /// tag 0D plus four bytes regardless of magnitude, while 0.0 matches the default and is
	  /// skipped.
	  /// </summary>
	  private float _strength;
	  private float _agility;
	  private float _inteligence;
	  private int _current_hp;
	  private int _hp;
	  private int _physical_attack;
	  private int _magical_attack;
	  private int _physical_def;
	  private int _magical_def;
	  private int _physical_critical;
	  private int _magical_critical;
	  private int _physical_piercing;
	  private int _magical_piercing;
	  private int _hp_recovery;
	  private int _fury_recovery;
	  private int _dodge;
	  private int _lifesteal;
	  private int _heal;
	  private int _fury_save;
	  private int _attack_speed;
	  private int _move_speed;
	  private int _current_fury;
	  private int _fury;
	  private global::ProtoBuf.IExtension extensionObject;

	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	  public battle_attribute() {
      }

	    [global::System.ComponentModel.DefaultValue(default(float))]
	    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"strength", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	    public float strength
	    {
		    get { return _strength; }
		    set { _strength = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(float))]
	    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"agility", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	    public float agility
	    {
		    get { return _agility; }
		    set { _agility = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(float))]
	    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"inteligence", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
	    public float inteligence
	    {
		    get { return _inteligence; }
		    set { _inteligence = value; }
	    }

	    /// <summary>
	    /// The setters store any value, so current_hp is not held at or below hp and negative
	    /// values pass through; a negative value here also costs ten bytes under TwosComplement.
	    /// </summary>
	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"current_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int current_hp
	    {
		    get { return _current_hp; }
		    set { _current_hp = value; }
	    }

	    /// <summary>
	    /// An hp of 1500 is written as 28 DC 0B, the tag byte for field 5 followed by a two-byte
	    /// varint, while an hp of 0 is skipped entirely.
	    /// </summary>
	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int hp
	    {
		    get { return _hp; }
		    set { _hp = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"physical_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int physical_attack
	    {
		    get { return _physical_attack; }
		    set { _physical_attack = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"magical_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int magical_attack
	    {
		    get { return _magical_attack; }
		    set { _magical_attack = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"physical_def", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int physical_def
	    {
		    get { return _physical_def; }
		    set { _physical_def = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"magical_def", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int magical_def
	    {
		    get { return _magical_def; }
		    set { _magical_def = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"physical_critical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int physical_critical
	    {
		    get { return _physical_critical; }
		    set { _physical_critical = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"magical_critical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int magical_critical
	    {
		    get { return _magical_critical; }
		    set { _magical_critical = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"physical_piercing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int physical_piercing
	    {
		    get { return _physical_piercing; }
		    set { _physical_piercing = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"magical_piercing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int magical_piercing
	    {
		    get { return _magical_piercing; }
		    set { _magical_piercing = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"hp_recovery", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int hp_recovery
	    {
		    get { return _hp_recovery; }
		    set { _hp_recovery = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"fury_recovery", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int fury_recovery
	    {
		    get { return _fury_recovery; }
		    set { _fury_recovery = value; }
	    }

	    /// <summary>
	    /// From field 16 on, tags no longer fit in one byte: dodge at field 16 with varint type has
	    /// tag value 128, written as 80 01, so each of fields 16 to 23 costs an extra byte whenever
	    /// it is sent.
	    /// </summary>
	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"dodge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int dodge
	    {
		    get { return _dodge; }
		    set { _dodge = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"lifesteal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int lifesteal
	    {
		    get { return _lifesteal; }
		    set { _lifesteal = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"heal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int heal
	    {
		    get { return _heal; }
		    set { _heal = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"fury_save", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int fury_save
	    {
		    get { return _fury_save; }
		    set { _fury_save = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"attack_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int attack_speed
	    {
		    get { return _attack_speed; }
		    set { _attack_speed = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"move_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int move_speed
	    {
		    get { return _move_speed; }
		    set { _move_speed = value; }
	    }

	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"current_fury", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int current_fury
	    {
		    get { return _current_fury; }
		    set { _current_fury = value; }
	    }

	    /// <summary>
	    /// Field 23 is the highest number in this message; a new stat needs an unused number, since
	    /// reusing one would make older readers decode the new value as the old stat.
	    /// </summary>
	    [global::System.ComponentModel.DefaultValue(default(int))]
	    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"fury", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int fury
	    {
		    get { return _fury; }
		    set { _fury = value; }
	    }
  }

  
  /// <summary>
  /// All five fields are required and written even when zero, so every item record carries its id,
  /// template, amount and both flags; is_bind and is_exist are ints rather than bools, so any
  /// integer value passes through unchecked.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"item_info")]
  public class item_info : global::ProtoBuf.IExtensible
  {
	  private long _item_id;
	  private int _template_id;
	  private int _amount;
	  private int _is_bind;
	  private int _is_exist;
	  private global::ProtoBuf.IExtension extensionObject;
	  
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	  public item_info() {}
	  
	    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public long item_id
	    {
		    get { return _item_id; }
		    set { _item_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int template_id
	    {
		    get { return _template_id; }
		    set { _template_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int amount
	    {
		    get { return _amount; }
		    set { _amount = value; }
	    }

	    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_bind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int is_bind
	    {
		    get { return _is_bind; }
		    set { _is_bind = value; }
	    }

	    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"is_exist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int is_exist
	    {
		    get { return _is_exist; }
		    set { _is_exist = value; }
	    }
  }

  
  /// <summary>
  /// Carries three required fields and, unlike item_info, no id of its own, so two entries with the
  /// same template, amount and bind value serialize to identical bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"item_get")]
  public class item_get : global::ProtoBuf.IExtensible
  {
	  /// <summary>
	  /// template_id is 64-bit here but 32-bit in item_info and equip_info; the varint bytes for a
	  /// non-negative value are the same at either width, so both decode the same number as long as
	  /// it fits in an int.
	  /// </summary>
	  private long _template_id;
	  private int _amount;
	  private int _is_bind;
	  private global::ProtoBuf.IExtension extensionObject;
	  
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	  public item_get() {}
	  
	    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public long template_id
	    {
		    get { return _template_id; }
		    set { _template_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int amount
	    {
		    get { return _amount; }
		    set { _amount = value; }
	    }

	    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_bind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int is_bind
	    {
		    get { return _is_bind; }
		    set { _is_bind = value; }
	    }
  }

  
  /// <summary>
  /// Appears inside map_hero_detail's equip_list and repeats a hero id at field 2 as a long, the
  /// same type as map_hero_detail.hero_id; nothing in these properties ties the two values
  /// together.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"equip_info")]
  public class equip_info : global::ProtoBuf.IExtensible
  {
	  private long _equip_id;
	  private long _hero_id;
	  private int _equip_place;
	  private int _template_id;
	  private int _enchant_level;
	  /// <summary>
	  /// enchant_exp is 32-bit, unlike the hero's 64-bit exp, so values above 2147483647 cannot be
	  /// held here.
	  /// </summary>
	  private int _enchant_exp;
	  private global::ProtoBuf.IExtension extensionObject;

	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	  public equip_info() {}

	    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public long equip_id
	    {
		    get { return _equip_id; }
		    set { _equip_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public long hero_id
	    {
		    get { return _hero_id; }
		    set { _hero_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"equip_place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int equip_place
	    {
		    get { return _equip_place; }
		    set { _equip_place = value; }
	    }

	    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int template_id
	    {
		    get { return _template_id; }
		    set { _template_id = value; }
	    }

	    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"enchant_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int enchant_level
	    {
		    get { return _enchant_level; }
		    set { _enchant_level = value; }
	    }

	    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"enchant_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	    public int enchant_exp
	    {
		    get { return _enchant_exp; }
		    set { _enchant_exp = value; }
	    }
  }
}
