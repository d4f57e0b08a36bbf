namespace AlarmButtonMonitor
{
    public enum ButtonDeviceType
    {
        Unknown,
        Evotor,
        Android,
        IOS,
        Windows
    }

    public enum ButtonEditeResult
    {
        None,
        AddSuccess,
        AddError,
        NotExist,
        AnotherCompany,
        DeleteSuccess,
        DeleteError,
        UsedMaxLimit
    }

    public enum KnowEventsType
    {
        Default,
        System,
        Error,
        Alarm,
        Point,
        PointFail
    }

    public enum KnowSettingType
    {
        Cloud,
        Modem,
        Modem2,
        Surgard,
        Company,
        Sound,
        Push,
        LocationLog,
        MapProvider
    }

    public enum KnowSoundType
    {
        Alarm
    }

    public enum ModemEventType
    {
        Call,
        Sms
    }

    public enum Client2ServerQueryType
    {
        NN
    }

    public enum MonitorPacketType
    {
        None,
        Ping,
        Auth,
        GetCompany,
        SetCompany,
        ButtonSend,
        ButtonGet,
        ButtonAdd,
        ButtonAddResult,
        ButtonDelete,
        ButtonDeleteResult,
        Alarm,
        AlarmAccepted,
        LocationUpdate
    }
}
