// Stand-in for the grid's positive currency forms (their texts are listed in CurrencyCellType).
namespace FarPoint.Win.Spread.CellType
{
    public enum CurrencyPositiveFormat
    {
        CurrencySignFollowsAmountAndCurrencyLeftJustified,
        CurrencySignFollowsAmountAndCurrencyRightJustified,
        CurrencySignPreceedsAmountAndAmountLeftJustified,
        CurrencySignPreceedsAmountAndAmountRightJustified,
        CurrencySignPreceedsAmountAndLeftJustified
    }
}
