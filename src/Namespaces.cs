// Namespaces that the library's using directives name and that hold none of the types it uses.
namespace Kingdee.BOS.KDSReportCommon.Command
{
}

namespace Kingdee.BOS.KDSReportEntity.RptReplaceAction
{
}
