using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
}
