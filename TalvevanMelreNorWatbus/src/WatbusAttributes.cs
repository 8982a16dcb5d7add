using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// This object describes in detail the information about the object. This will
    /// be useful when the calling application needs to get more details about the
    /// value that was read, allowing it to further change the behavior of the display
    /// and set the limits appropriately.
    /// </summary>
    public class WatbusAttributes
    {
        //! Field representing _ClassId property.
        private int _ClassId;

        //! Get/Set value of _ClassId property.
        public int ClassId
        {
            // ClassId, Instance and MemberId locate the member these attributes describe.
            // ValueAsCmi is a separate value and leaves them unchanged.
            get
            {
                return _ClassId;
            }
            set
            {
                _ClassId = value;
            }
        }

        //! Field representing _Instance property.
        private int _Instance;

        //! Get/Set value of _Instance property.
        public int Instance
        {
            get
            {
                return _Instance;
            }
            set
            {
                _Instance = value;
            }
        }

        //! Field representing _MemberId property.
        private int _MemberId;

        //! Get/Set value of _MemberId property.
        public int MemberId
        {
            get
            {
                return _MemberId;
            }
            set
            {
                _MemberId = value;
            }
        }

        //! Field representing _nameID property.
        private int _nameID;

        //! Get/Set value of _nameID property.
        public int NameID
        {
            // NameID is a numeric id, not text, and reads 0 until set.
            get
            {
                return _nameID;
            }
            set
            {
                _nameID = value;
            }
        }

        //! Field representing _representation property.
        private DataRepresentation _representation;

        //! Get/Set value of _representation property.
        public DataRepresentation Representation
        {
            // Defaults to 0, which matches no DataRepresentation member, until a representation is
            // assigned.
            get
            {
                return _representation;
            }
            set
            {
                _representation = value;
            }
        }

        //! Field representing _RepresentationProperties property.
        private WatbusAttributeProperties _RepresentationProperties;

        //! Get/Set value of _RepresentationProperties property.
        public WatbusAttributeProperties RepresentationProperties
        {
            // The Properties members are structs, so the getter returns a copy and assigning a
            // field through it does not compile. Set a whole new value instead. Unset, each has
            // IsDynamic false and DynamicRule null.
            get
            {
                return _RepresentationProperties;
            }
            set
            {
                _RepresentationProperties = value;
            }
        }
        
        //! Field representing _longValue property.
        private long _longValue;

        //! Get/Set value of _longValue property.
        public long ValueAsLong
        {
            // Each ValueAs property is its own field. Setting one leaves the others unchanged, and
            // nothing here ties the one in use to Representation.
            get
            {
                return _longValue;
            }
            set
            {
                _longValue = value;
            }
        }

        //! Field representing _floatValue property.
        private float _floatValue;

        //! Get/Set value of _floatValue property.
        public float ValueAsFloat
        {
            // A float keeps 24 significant bits, so 16777217 stored here reads back as 16777216.
            // Larger whole numbers belong in ValueAsLong.
            get
            {
                return _floatValue;
            }
            set
            {
                _floatValue = value;
            }
        }

        //! Field representing _stringValue property.
        private string _stringValue;

        //! Get/Set value of _stringValue property.
        public string ValueAsString
        {
            get
            {
                return _stringValue;
            }
            set
            {
                _stringValue = value;
            }
        }

        private Cmi _cmiValue;

        public Cmi ValueAsCmi
        {
            // Cmi is a struct, so ValueAsCmi.ClassId = 5 does not compile. Assign a whole Cmi
            // instead.
            get { return _cmiValue; }
            set { _cmiValue = value; }
        }

        //! Field representing _ListValue property.
        private List<int> _ListValue;

        //! Get/Set value of _ListValue property.
        public List<int> ValueAsListOfNumbers
        {
            // Null until set. The getter returns the stored list itself, so changing it changes
            // this object.
            get
            {
                return _ListValue;
            }
            set
            {
                _ListValue = value;
            }
        }

        //! Field representing _MaxFloatValue property.
        private float _MaxFloatValue;

        //! Get/Set value of _MaxFloatValue property.
        public float MaxFloatValue
        {
            // The float and long limits are separate fields. Neither pair is checked against the
            // other or against the value.
            get
            {
                return _MaxFloatValue;
            }
            set
            {
                _MaxFloatValue = value;
            }
        }

        //! Field representing _MaxLongValue property.
        private long _MaxLongValue;

        //! Get/Set value of _MaxLongValue property.
        public long MaxLongValue
        {
            // MaxLongValue and MinLongValue both default to 0, so an unset range reads as 0 to 0.
            get
            {
                return _MaxLongValue;
            }
            set
            {
                _MaxLongValue = value;
            }
        }

        //! Field representing _MaxValueProperties property.
        private WatbusAttributeProperties _MaxValueProperties;

        //! Get/Set value of _MaxValueProperties property.
        public WatbusAttributeProperties MaxValueProperties
        {
            get
            {
                return _MaxValueProperties;
            }
            set
            {
                _MaxValueProperties = value;
            }
        }

        //! Field representing _MinFloatValue property.
        private float _MinFloatValue;

        //! Get/Set value of _MinFloatValue property.
        public float MinFloatValue
        {
            get
            {
                return _MinFloatValue;
            }
            set
            {
                _MinFloatValue = value;
            }
        }

        //! Field representing _MinLongValue property.
        private long _MinLongValue;

        //! Get/Set value of _MinLongValue property.
        public long MinLongValue
        {
            get
            {
                return _MinLongValue;
            }
            set
            {
                _MinLongValue = value;
            }
        }

        //! Field representing _MinValueProperties property.
        private WatbusAttributeProperties _MinValueProperties;

        //! Get/Set value of _MinValueProperties property.
        public WatbusAttributeProperties MinValueProperties
        {
            get
            {
                return _MinValueProperties;
            }
            set
            {
                _MinValueProperties = value;
            }
        }

        //! Field representing _Active property.
        private int _Active;

        //! Get/Set value of _Active property.
        public int Active
        {
            // Active, Access, Security and Presentation are raw ints, and no meaning or range is
            // applied to them here.
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }

        //! Field representing _ActiveProperties property.
        private WatbusAttributeProperties _ActiveProperties;

        //! Get/Set value of _ActiveProperties property.
        public WatbusAttributeProperties ActiveProperties
        {
            get
            {
                return _ActiveProperties;
            }
            set
            {
                _ActiveProperties = value;
            }
        }

        //! Field representing _Access property.
        private int _Access;

        //! Get/Set value of _Access property.
        public int Access
        {
            get
            {
                return _Access;
            }
            set
            {
                _Access = value;
            }
        }

        //! Field representing _AccessProperties property.
        private WatbusAttributeProperties _AccessProperties;

        //! Get/Set value of _AccessProperties property.
        public WatbusAttributeProperties AccessProperties
        {
            get
            {
                return _AccessProperties;
            }
            set
            {
                _AccessProperties = value;
            }
        }

        //! Field representing _Security property.
        private int _Security;

        //! Get/Set value of _Security property.
        public int Security
        {
            get
            {
                return _Security;
            }
            set
            {
                _Security = value;
            }
        }

        //! Field representing _SecurityProperties property.
        private WatbusAttributeProperties _SecurityProperties;

        //! Get/Set value of _SecurityProperties property.
        public WatbusAttributeProperties SecurityProperties
        {
            get
            {
                return _SecurityProperties;
            }
            set
            {
                _SecurityProperties = value;
            }
        }

        //! Field representing _Presentation property.
        private int _Presentation;

        //! Get/Set value of _Presentation property.
        public int Presentation
        {
            get
            {
                return _Presentation;
            }
            set
            {
                _Presentation = value;
            }
        }

        //! Field representing _PresentationProperties property.
        private WatbusAttributeProperties _PresentationProperties;

        //! Get/Set value of _PresentationProperties property.
        public WatbusAttributeProperties PresentationProperties
        {
            get
            {
                return _PresentationProperties;
            }
            set
            {
                _PresentationProperties = value;
            }
        }

        //! Field representing _EnumerationList property.
        private List<int> _EnumerationList;

        //! Get/Set value of _EnumerationList property.
        public List<int> EnumerationList
        {
            // Null until set, and returned by reference just like ValueAsListOfNumbers.
            get
            {
                return _EnumerationList;
            }
            set
            {
                _EnumerationList = value;
            }
        }

        //! Field representing _EnumerationListProperties property.
        private WatbusAttributeProperties _EnumerationListProperties;

        //! Get/Set value of _EnumerationListProperties property.
        public WatbusAttributeProperties EnumerationListProperties
        {
            get
            {
                return _EnumerationListProperties;
            }
            set
            {
                _EnumerationListProperties = value;
            }
        }
    }
}
