/*
 * Internal contract: one parameterless Validate call with no return value.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView
{
  internal interface IValidate
  {
    void Validate();
  }
}
