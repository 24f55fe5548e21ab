/// <summary>
/// Body of a game log request, serialised by its public fields as {"COMMON":{...}}.
/// </summary>
public class NetReqBody
{
    public Common COMMON = new Common();

    public class Common
    {
        public string byEvent;
        public string deviceId;
        public string adId;
    }
}
