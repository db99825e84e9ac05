// The client-side namespace that MainForm imports; it holds no types of its own.
namespace obleVex.Client
{
}
