// Stand-in for the Exchange client extension interface IExchangeRuleExt (exchext.h): a native COM object, seen only through pointers.
public struct IExchangeRuleExt
{
}
