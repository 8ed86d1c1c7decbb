// The namespace that the activities message handler imports (using Message;).
// The message classes stand in the global namespace in this project (CMD_* structs, GameMsgHandler ...),
// so the namespace is declared here without types of its own.
namespace Message { }
