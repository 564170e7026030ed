using System;

using Facebook.Unity;

public class FacebookConst
{
    public enum AccessPermission
    {
        public_profile, // 친구 목록에 유저의 이름과 프로필 사진 추가
		user_friends, // 친구 목록에 유저의 친구 정보 추가
		email, // 이메일 정보 요청
    }

    //-------------------------------------------------------------
    //                        데이터 가공
    //-------------------------------------------------------------
    public static string MakePermission(params AccessPermission[] permissions)
    {
        // Joins enum names with commas, e.g. public_profile and email give "public_profile,email".
        return string.Join(",", Array.ConvertAll(permissions, element => element.ToString()));
    }
}
