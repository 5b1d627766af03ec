// The namespace a file imports without using anything from it.
namespace EduUtils.Common.Logging
{
}
