using System;
using System.Collections.Generic;

namespace Talvevan.MelreNor.Watbus
{
    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DiscoverFunctions requests.
    /// This will be fired when the library is finished dispursing the list of available function ids.
    /// </summary>
    /// <param name="ListOfFunctions">The list of available functions requested in DiscoverFunctions. 
    /// This will be a list of
    /// integers describing Function IDs. These are defined in the Function ID Mapping Table for device classes.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void DiscoverFunctionsResponse(List<int> ListOfFunctions, CallbackStatusInfo statusInfo);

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
    /// A delegate type for hooking up general change notifications. This handles DiscoverMenus requests.
    /// This will be fired when the library is finished dispursing the list of menus.
    /// </summary>
    /// <param name="interfaceSet">This is the interface set as requested in DiscoverMenus.</param>
    /// <param name="pageId">This is the page id as requested in DiscoverMenus.</param>
    /// <param name="menuInfo">This is a list of menus returned from the device.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void UiMenuInfoResponse(int interfaceSet, int pageId, 
        List<MenuStructure> menuInfo, CallbackStatusInfo statusInfo);


    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DiscoverPages requests.
    /// This will be fired when the library is finished dispursing the list of pages.
    /// </summary>
    /// <param name="interfaceSet">This is the interface set as requested in DiscoverPages.</param>
    /// <param name="pageInfo">This is a list of pages returned from the device.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void UiPageInfoResponse(int interfaceSet,
        List<PageStructure> pageInfo, CallbackStatusInfo statusInfo);


    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DiscoverMenuElements requests.
    /// This will be fired when the library is finished dispursing the list of menu elements.
    /// </summary>
    /// <param name="interfaceSet">This is the interface set as requested in DiscoverMenuElements.</param>
    /// <param name="menuId">This is the menu id as requested in DiscoverMenuElements.</param>
    /// <param name="menuInstance">This is the menu instance as requested in DiscoverMenuElements.</param>
    /// <param name="menuElements">This is a list of menu elements returned from the device.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void MenuElementsResponse(int interfaceSet, int menuId,
        int menuInstance, List<Cmi> menuElements, CallbackStatusInfo statusInfo);


    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles ClassInstances requests.
    /// This will be fired when the library is finished dispursing the list of instances for requested class.
    /// </summary>
    /// <param name="classId">The class Id referenced in the DiscoverClassInstances request.</param>
    /// <param name="instanceList">This is the list of instances requested in DiscoverClassInstances.
    /// This will be a list of
    /// integers describing Instance IDs. The class argument to DiscoverClassInstances will be used in this response.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void ClassInstanceResponse(int classId, 
        List<int> instanceList, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles ClassMembers requests.
    /// This will be fired when the library is finished dispursing the list of members for requested class.
    /// </summary>
    /// <param name="classId">The class Id referenced in the DiscoverClassMembers request.</param>
    /// <param name="membersList">This is the list of members requested in DiscoverClassMembers.
    /// This will be a list of
    /// integers describing Member IDs. The class argument to DiscoverClassMembers will be used in this response.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void ClassMembersResponse(int classId,
        List<int> membersList, CallbackStatusInfo statusInfo);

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

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles ResetDevice requests.
    /// This will be fired when the device is finished resetting.
    /// </summary>
    /// <param name="zone">The target zone requested in the ResetDevice call.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void DeviceResetCallback(int zone, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles DiscoverConsumers requests.
    /// This will be fired when all the consumers requests are completed.
    /// </summary>
    /// <param name="functionBlock">The functionblock requested in the call.</param>
    /// <param name="instanceQty">The number of function block instances in the controller.</param>
    /// <param name="instanceData">A list of each instance's consumer data including the list of consumers
    /// requested.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void ConsumerDataResponse(int functionBlock, int instanceQty, 
        List<FunctionBlockConsumerData> instanceData, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. This handles 
    /// Generic requests.
    /// This will be fired when the library is finished sending data to the calling application.
    /// </summary>
    /// <param name="Adu">The Modbus frame returned by the device.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void GenericResponse(byte[] Adu, CallbackStatusInfo statusInfo);

    /// <summary>
    /// A delegate type for hooking up general change notifications. 
    /// This handles requests for the firmware ID, firmware version and device options.
    /// This will be fired when the library is finished sending data to the calling application.
    /// </summary>
    /// <param name="MajorVersion">The major firmware version value.</param>
    /// <param name="MinorVersion">The minor firmware version value.</param>
    /// <param name="Options">A value that describes the device options.</param>
    /// <param name="statusInfo">The status of the callback. This includes the connection type and a unique
    /// id that was passed in at the time the callback was requested.</param>
    public delegate void VersionResponse(byte MajorVersion, byte MinorVersion,
        byte Options, CallbackStatusInfo statusInfo);

}
