/*
 * Empty base type shared by every config class that ConfigData can store.
 */
namespace Garlania.Service.Patch
{
	public abstract class ConfigJson
	{
	}
}
