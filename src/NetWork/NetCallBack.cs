/*
 * Events that NetSocket reports to its owner while its Update runs.
 */
namespace NetWork
{
	public interface NetCallBack
	{
        void OnReceiveMsg(byte[] pData, int nSize);

        void OnConnect();

        void OnDisConnect();

        void OnConnectedFailed();
	}
}
