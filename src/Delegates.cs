/*
 * Callback shapes; HttpManager reports response text or error through DELE_VOID_STRING.
 */
using LitJson;

public delegate void DELE_VOID();
public delegate void DELE_VOID_STRING(string str);
public delegate void DELE_VOID_JsonData(JsonData jd);
public delegate void OptionalSingleParams(object o);
