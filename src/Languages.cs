/// <summary>
/// Lists two-letter language codes, with EN first and RU second.
/// </summary>
public enum Languages { EN, RU, AL, AR, CN, DE, DK, ES, FL, FR, ID, IL, IN, IT, JP, KR, MY, NL, PH, PL, PT, RO, SE, TH, TR, UA, VN }
