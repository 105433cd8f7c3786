/// <summary>
/// Two-value enum of countdown types: Standart (0) and SpecialHP (1).
/// </summary>
public enum TypeCountdown
{
    Standart = 0,
    SpecialHP = 1
}
