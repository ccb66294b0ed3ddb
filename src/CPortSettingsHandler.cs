/// <summary>
/// Keeps one lazily created instance of this class and one native serial communication handler in
/// static fields. GetInstance builds the instance on its first call and then allocates and
/// constructs the serial handler, storing it through the base communication-handler pointer type.
/// GetCommunicationHandler returns that stored handler, building it the same way if it is still
/// null. Callers that want the handler in place should therefore go through GetInstance first or
/// rely on GetCommunicationHandler's own lazy build.
/// </summary>
internal class CPortSettingsHandler
{
    private static CPortSettingsHandler m_pPortSettingHandler = null;
    private static unsafe CCommunicationHandler* m_pCommunicationHandler;

    private string GetStringLiteral(string f_pStrLiteralId) => CApplicationSettings.GetStringLiteral(f_pStrLiteralId);

    /// <summary>
    /// Both statics are cleared here. Constructing an instance directly therefore leaves
    /// GetCommunicationHandler to build a new handler on its next call.
    /// </summary>
    public unsafe CPortSettingsHandler()
    {
        m_pPortSettingHandler = null;
        m_pCommunicationHandler = null;
    }

    public unsafe CCommunicationHandler* GetCommunicationHandler()
    {
        if (m_pCommunicationHandler == null)
        {
            // Allocates 0x114 (276) raw bytes. The finally frees them only if SerialCommunicationHandlerConstruct throws
            // before flag is set. If allocation returns null, the pointer stays null and the next
            // call tries again.
            CSerialCommunicationHandler* f_pSerialCommHandler = (CSerialCommunicationHandler*)Module.@new(0x114U);
            bool flag = false;
            CSerialCommunicationHandler* f_pSerialHandler;
            try
            {
                if (f_pSerialCommHandler != null)
                {
                    f_pSerialHandler = Module.SerialCommunicationHandlerConstruct(f_pSerialCommHandler);
                    flag = true;
                }
                else
                {
                    f_pSerialHandler = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                    Module.delete(f_pSerialCommHandler);
            }
            // A null from allocation is stored as null, so the check above repeats the whole
            // allocation next time.
            m_pCommunicationHandler = (CCommunicationHandler*)f_pSerialHandler;
        }
        return m_pCommunicationHandler;
    }

    public static unsafe CPortSettingsHandler GetInstance()
    {
        if (m_pPortSettingHandler == null)
        {
            m_pPortSettingHandler = new CPortSettingsHandler();
            // These are the same allocate-then-construct steps as GetCommunicationHandler. They
            // run right after the constructor has cleared the handler pointer, so the instance and
            // a handler are set up together.
            CSerialCommunicationHandler* f_pSerialCommHandler = (CSerialCommunicationHandler*)Module.@new(0x114U);
            bool flag = false;
            CSerialCommunicationHandler* f_pSerialHandler;
            try
            {
                if (f_pSerialCommHandler != null)
                {
                    f_pSerialHandler = Module.SerialCommunicationHandlerConstruct(f_pSerialCommHandler);
                    flag = true;
                }
                else
                {
                    f_pSerialHandler = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                    Module.delete(f_pSerialCommHandler);
            }
            // This overwrites whatever pointer the static held before this first GetInstance call.
            m_pCommunicationHandler = (CCommunicationHandler*)f_pSerialHandler;
        }
        return m_pPortSettingHandler;
    }
}
