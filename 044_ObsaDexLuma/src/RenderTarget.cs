namespace ObsaDex.Luma
{
	/// <summary>
	/// Three output targets for rendering, with values 0, 1 and 2 in order.
	/// </summary>
	public enum RenderTarget
	{
		Rendering_To_Hwnd,
		Rendering_To_DS_Push_Source_Filter,		
		Rendering_To_CallbackHandler
	}
}
