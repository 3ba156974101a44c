/* Stand-in for the native match engine "fcmai". It runs nothing of the real engine: no AI, no
   physics, no match events. It keeps the object positions that SetObjectXYZ sets (velocities stay
   0, as nothing moves the objects), a match clock that MatchingOfOrg advances by the time it is
   given, and the notify callback, which it never calls. */

#include <string.h>

#define FCMAI_MAX_OBJECTS 64
#define FCMAI_VERSION 1

typedef void (*AiCSNoti)(float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2,
	int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime,
	int iVal5, int iVal6, int iVal7, int iVal8, int iVal9, int iVal10, int iVal11, int iVal12,
	int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18);

typedef struct
{
	float x, y, z;
	float vx, vy, vz;
} Object;

static Object s_objects[FCMAI_MAX_OBJECTS];
static float s_fMatchTime;
static AiCSNoti s_noti;

static Object *Find(int nObj)
{
	if (nObj < 0 || nObj >= FCMAI_MAX_OBJECTS)
		return NULL;
	return &s_objects[nObj];
}

static void Reset(AiCSNoti noti)
{
	memset(s_objects, 0, sizeof(s_objects));
	s_fMatchTime = 0.0f;
	s_noti = noti;
}

int BeginRandomMatch(AiCSNoti delegateNoti)
{
	Reset(delegateNoti);
	return 0;
}

int BeginMatch(AiCSNoti delegateNoti, int nLenMatchInfo, const unsigned char *pbyMatchInfoData)
{
	(void)nLenMatchInfo;
	(void)pbyMatchInfoData;
	Reset(delegateNoti);
	return 0;
}

int MatchingOfOrg(float fTime)
{
	if (fTime > 0.0f)
		s_fMatchTime += fTime;
	return 0;
}

void EndMatch(void)
{
	s_noti = NULL;
}

float GetObjectX(int nObj) { Object *o = Find(nObj); return o ? o->x : 0.0f; }
float GetObjectY(int nObj) { Object *o = Find(nObj); return o ? o->y : 0.0f; }
float GetObjectZ(int nObj) { Object *o = Find(nObj); return o ? o->z : 0.0f; }
float GetObjectVX(int nObj) { Object *o = Find(nObj); return o ? o->vx : 0.0f; }
float GetObjectVY(int nObj) { Object *o = Find(nObj); return o ? o->vy : 0.0f; }
float GetObjectVZ(int nObj) { Object *o = Find(nObj); return o ? o->vz : 0.0f; }

void SetObjectXYZ(int nObj, float fX, float fY, float fZ)
{
	Object *o = Find(nObj);
	if (o == NULL)
		return;
	o->x = fX;
	o->y = fY;
	o->z = fZ;
}

int GetMin(void)
{
	return (int)(s_fMatchTime / 60.0f);
}

int GetSec(void)
{
	return (int)s_fMatchTime % 60;
}

int GetAIVersion(void)
{
	return FCMAI_VERSION;
}
