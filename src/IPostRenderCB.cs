/*
 * A HUD part that draws after the camera renders; PostRenderCB calls each registered one.
 */
public interface IPostRenderCB
{
	void SendPostRenderCB();
}
