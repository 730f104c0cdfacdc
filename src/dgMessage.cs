// g_NetManager.SendMessage 로 지연 호출되는 메시지.
public delegate void dgMessage();
