// Stand-in for the Exchange client extension callback IExchangeRuleExtCallback (exchext.h): a native COM object, seen only through pointers.
public struct IExchangeRuleExtCallback
{
}
