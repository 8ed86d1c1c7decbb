// The namespaces that the shop and clan relic windows import (using Cmd; using Data; using Logic;).
// Their classes stand in the global namespace in this project (CMD_* structs, Converter, ClientData ...),
// so the namespaces are declared here without types of their own.
namespace Cmd { }
namespace Data { }
namespace Logic { }
