/// <summary>
/// Constant strings grouped by prefix: game: for the camera, ball, triclops, goal sensor, goal
/// post, field and bomb, and ui: for the move, left, right, jump, shoot, bomb and team-select
/// buttons.
/// </summary>
public static class ccTags
{
public const string TAG_CAMERA = "game:camera";
public const string TAG_BALL = "game:ball";
public const string TAG_TRICLOPS = "game:triclops";
public const string TAG_GOAL_SENSOR = "game:goal_sensor";
public const string TAG_GOAL_POST = "game:goal_post";
public const string TAG_FIELD = "game:field";
public const string TAG_BOMB = "game:bomb";
public const string TAG_BUTTON_MOVE = "ui:button_move";
public const string TAG_BUTTON_LEFT = "ui:button_left";
public const string TAG_BUTTON_RIGHT = "ui:button_right";
public const string TAG_BUTTON_JUMP = "ui:button_jump";
public const string TAG_BUTTON_SHOOT = "ui:button_shoot";
public const string TAG_BUTTON_BOMB = "ui:button_bomb";
public const string TAG_TEAM_SELECT_BUTTON = "ui:team_select_button";
}
