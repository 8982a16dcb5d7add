using System;
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DiscoverAttributes requests.
    /// This will be fired when the library is finished dispursing a member's attributes.
    /// </summary>
    /// <param name="Attribute">This is the attribute value requested in DiscoverAttributes. The value is defined
    /// in the EZ Zone Watbus Protocol Document.</param>
    /// <param name="Value">This is the return value of the requested attribute. This is a WatbusAttributes structure.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void DiscoverAttributeResponse(AttributeId Attribute, WatbusAttributes Value, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles GetAllAttributes requests.
    /// This will be fired when the library is finished dispursing a member's attributes.
    /// </summary>
    /// <param name="memberAttributes">This is the attributes of the member requested in GetAllAttributes. 
    /// The attributes are stored in a WatbusAttributes structure.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void GetAllAttributesResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles GetAllValues requests.
    /// This will be fired when the library is finished dispursing a member's values.
    /// </summary>
    /// <param name="deviceType">The device type queried.</param>
    /// <param name="zone">The zone is the device address.</param>
    /// <param name="memberCollection">This is a dictionary of WatbusAttributes that are requested in GetAllValues.
    /// A structure is stored at every member id.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void GetAllValueResponse(DeviceType deviceType, int zone,
        Dictionary<int, WatbusAttributes> memberCollection, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles GetMultipleAttributes requests.
    /// This will be fired when the library is finished dispursing multiple sets of attributes.
    /// </summary>
    /// <param name="memberAttributes">This is a list of WatbusAttributes that are requested in GetMultipleAttributes.
    /// Every member has a set of attributes stored in a WatbusAttributes structure.
    /// When a GetMultipleAttributes request returns a complex data structure
    /// with multiple containers of sets of attributes, resulting in multiple sets of attributes for a single member, 
    /// the information is stored for recording and sequential
    /// processing within the list of WatbusAttributes.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void GetMultipleAttributesResponse(List<WatbusAttributes> memberAttributes,
        CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles GetSetValue
    /// and SetValue requests.
    /// </summary>
    /// <param name="memberAttributes">This is a WatbusAttributes structure describing the member
    /// whose value was sent in the request. This structure will always have a value and
    /// class and instance fields but will also tell the user the latest attributes of the
    /// value.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void GetSetValueResponse(WatbusAttributes memberAttributes, CallbackStatusInfo statusInfo);


    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles SetRandomValues requests.
    /// This will be fired when the library is finished dispursing the members.
    /// </summary>
    /// <param name="ListOfErrors">This is a list of Cmi members that could not be set due to bad Cmi
    /// information or due to communication errors.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void SetRandomValuesResponse(List<Cmi> ListOfErrors, CallbackStatusInfo statusInfo);










    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles ClassNameRequest.
    /// This will be fired when the library is finished dispursing the name of the requested class.
    /// </summary>
    /// <param name="classId">The class id requested in the name request.</param>
    /// <param name="nameId">The Name Id as defined in the Watbus developer's guide.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void ClassNameResponse(int classId, int nameId, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DeviceClassNameRequest.
    /// This will be fired when the library is finished dispursing the list of classes used in the Device Class.
    /// </summary>
    /// <param name="classList">This is the list of classes requested in DeviceClasses.
    /// This will be a list of
    /// integers describing Class IDs.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void DeviceClassesResponse(List<int> classList, CallbackStatusInfo statusInfo);





}
