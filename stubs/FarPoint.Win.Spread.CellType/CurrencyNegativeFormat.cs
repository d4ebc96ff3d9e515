// Stand-in for the grid's negative currency forms (their texts are listed in CurrencyCellType).
namespace FarPoint.Win.Spread.CellType
{
    public enum CurrencyNegativeFormat
    {
        BracketedSignBeforeCurrencyAndLeftJustified,
        BracketedSignBeforeCurrencyAndRightJustified,
        BracketedSignFollowingCurrencyAndLeftJustified,
        BracketedSignFollowingCurrencyAndRightJustified,
        BracketedSignPreceedingAmountAndLeftJustified,
        BracketedSignPreceedingCurrencyAndCurrencyLeftJustified,
        BracketedSignPreceedingCurrencyAndLeftJustified,
        BracketedSignPreceedingCurrencyAndRightJustified,
        BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified,
        BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified,
        CurrencySignBeforeAmountAndAmountLeftJustified,
        CurrencySignBeforeAmountAndAmountRightJustified,
        CurrencySignFollowingAmountAndAmountLeftJustified,
        CurrencySignFollowingAmountAndAmountRightJustified,
        CurrencySignFollowingAmountandCurrencyRightJustified,
        CurrencySignPreceedingAmountAndLeftJustified,
        DashPrecedingCurrencyAndLeftJustified
    }
}
