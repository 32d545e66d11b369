/*
 * Command contract: the caller triggers set_iCommand_Execute and reads the wait flag, message,
 * result and file path.
 */
namespace CTRL
{
    public interface iCommand
    {
        bool get_iCommand_Wait();
        string get_iCommand_Mensagem();
        string get_iCommand_Resultado();
        string get_iCommand_FilePath();
        void set_iCommand_Execute();
    }
}
